using UnityEngine;

//one letter of the wheel or one box of the answers
public class WordScript : MonoBehaviour
{
    //radius of the wheel's circle; its letters lie far enough apart for one touch to hit one letter
    private const float radius = 1.6f;
    private float xWord, yWord;
    private int numWrd, numKlm;
    private string harf;
    private bool touched = false;
    //crossword: hidden box where the word crosses one laid before it
    private bool moshtrk = false;
    //crossword: the word whose crossing letter is written into this box, -1 for none
    private int conctedKlm = -1;

    //letter index of count on the wheel, from the top round the circle
    public void newWord(int count, int index, string harf)
    {
        float angle = Mathf.PI / 2 + 2 * Mathf.PI * index / count;
        xWord = radius * Mathf.Cos(angle);
        yWord = radius * Mathf.Sin(angle);
        numWrd = index;
        this.harf = harf;
    }

    //box numWrd of word numKlm: row parsh of its column, read right to left from addX
    public void newWordAnsObj(float addX, int parsh, float space, float scale, int length, int numKlm, int numWrd, string harf)
    {
        xWord = addX - numWrd * space;
        yWord = -parsh * space;
        this.numKlm = numKlm;
        this.numWrd = numWrd;
        this.harf = harf;
    }

    public float getxWord()
    {
        return xWord;
    }
    public float getyWord()
    {
        return yWord;
    }
    public int getNumWrd()
    {
        return numWrd;
    }
    public void setNumWrd(int numWrd)
    {
        this.numWrd = numWrd;
    }
    public int getNumKlm()
    {
        return numKlm;
    }
    public void setNumKlm(int numKlm)
    {
        this.numKlm = numKlm;
    }
    public string getHarf()
    {
        return harf;
    }
    public bool isTouched()
    {
        return touched;
    }
    public void setTouched(bool touched)
    {
        this.touched = touched;
    }
    public bool isMoshtrk()
    {
        return moshtrk;
    }
    public void setMshtrk(bool moshtrk)
    {
        this.moshtrk = moshtrk;
    }
    public int getConctedKlme()
    {
        return conctedKlm;
    }
    public void setConctedKlm(int conctedKlm)
    {
        this.conctedKlm = conctedKlm;
    }
}
