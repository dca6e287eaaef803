using System.IO;
using SQLite;
using UnityEngine;
using UnityEngine.Networking;

//the dictionary of extra words: the shipped copy is copied once where the game may write, and opened there
public class DataService
{
    private SQLiteConnection _connection;

    public DataService(string DatabaseName)
    {
        string dbPath = Path.Combine(Application.persistentDataPath, DatabaseName);
        string shipped = Path.Combine(Application.streamingAssetsPath, DatabaseName);
        // The copy is made only when absent, so found marks outlast restarts and a newer shipped
        // file is never picked up.
        if (!File.Exists(dbPath))
        {
            //on Android the shipped files sit inside the app's package, read only through a web request
            if (shipped.Contains("://"))
            {
                UnityWebRequest request = UnityWebRequest.Get(shipped);
                request.SendWebRequest();
                // Waits here so the copy exists before the connection opens.
                while (!request.isDone)
                {
                }
                File.WriteAllBytes(dbPath, request.downloadHandler.data);
            }
            else
            {
                File.Copy(shipped, dbPath);
            }
        }
        _connection = new SQLiteConnection(dbPath);
        Debug.Log("Final PATH: " + dbPath);
    }

    //2: a word not found before, now marked found; 1: found before; 0: no word
    public int checkPersonsName(string word)
    {
        // Matches Name exactly, taking the first such row if there are several.
        Person person = _connection.Table<Person>().Where(x => x.Name == word).FirstOrDefault();
        if (person == null)
        {
            return 0;
        }
        if (person.Found)
        {
            return 1;
        }
        person.Found = true;
        _connection.Update(person);
        return 2;
    }
}
