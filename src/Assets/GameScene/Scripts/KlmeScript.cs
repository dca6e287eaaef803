using System.Collections.Generic;

//one word of a crossword: its letters on the grid's cells, across (right to left) or down
public class KlmeScript
{
    private string klme;
    private bool across;
    private List<HarfScript> horfs = new List<HarfScript>();

    public KlmeScript(string klme, int x, int y, bool across)
    {
        this.klme = klme;
        this.across = across;
        for (int i = 0; i < klme.Length; i++)
        {
            horfs.Add(across ? new HarfScript(x - i, y) : new HarfScript(x, y - i));
        }
    }

    public string getklme()
    {
        return klme;
    }
    public List<HarfScript> gethorfs()
    {
        return horfs;
    }
    public bool isAcross()
    {
        return across;
    }
}

//one letter of a crossword word: its cell, and how it crosses another word
public class HarfScript
{
    private int xHrf, yHrf;
    //the cell where this word crosses one laid before it: its box stays hidden
    private bool moshtrk = false;
    //the word laid after, crossing at this cell, whose letter is written here; -1 for none
    private int conctedKlme = -1;

    public HarfScript(int xHrf, int yHrf)
    {
        this.xHrf = xHrf;
        this.yHrf = yHrf;
    }

    public int getxHrf()
    {
        return xHrf;
    }
    public int getyHrf()
    {
        return yHrf;
    }
    public bool isMoshtrk()
    {
        return moshtrk;
    }
    public void setMoshtrk(bool moshtrk)
    {
        this.moshtrk = moshtrk;
    }
    public int getConctedKlme()
    {
        return conctedKlme;
    }
    public void setConctedKlme(int conctedKlme)
    {
        this.conctedKlme = conctedKlme;
    }
}
