using SQLite;

//a word of the dictionary dicWord.db, and whether it was found before as an extra word
public class Person
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Name { get; set; }
    public bool Found { get; set; }

    public override string ToString()
    {
        return string.Format("[Person: Id={0}, Name={1}, Found={2}]", Id, Name, Found);
    }
}
