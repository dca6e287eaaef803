using System;
using System.Collections.Generic;
using System.Linq;

//lays a crossword level's words on a grid: the first across, each next one crossing a word laid before it where it can
public class CrossManager
{
    private List<KlmeScript> finalWrd = new List<KlmeScript>();
    //the shown letter on each cell
    private Dictionary<(int, int), char> grid = new Dictionary<(int, int), char>();
    private float addX, addY, size;

    public CrossManager(string[] answer)
    {
        // An empty answer throws here. -1 means no crossing letter.
        lay(new KlmeScript(answer[0], 0, 0, true), -1);
        for (int k = 1; k < answer.Length; k++)
        {
            //first a place that touches no other word, then one that only keeps off other cells,
            //else across on its own, a free row below the others
            if (!crossWord(answer[k], k, true))
            {
                if (!crossWord(answer[k], k, false))
                {
                    // Two less than the smallest y in use: one empty row between, on cells nothing
                    // holds yet.
                    lay(new KlmeScript(answer[k], 0, grid.Keys.Min(c => c.Item2) - 2, true), -1);
                }
            }
        }
        int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
        foreach ((int x, int y) in grid.Keys)
        {
            minX = Math.Min(minX, x);
            maxX = Math.Max(maxX, x);
            minY = Math.Min(minY, y);
            maxY = Math.Max(maxY, y);
        }
        // For example, 5 columns by 3 rows give the least of MaxSize, AreaWidth / 5 and AreaHeight
        // / 3.
        size = Math.Min(Chidmn.MaxSize, Math.Min(Chidmn.AreaWidth / (maxX - minX + 1), Chidmn.AreaHeight / (maxY - minY + 1)));
        // For example, x from -2 to 4 gives -1, which puts the middle column at 0.
        addX = -(minX + maxX) / 2f;
        //centre of the answer area, whose first row stands at 0
        addY = (Chidmn.MaxSize / 2 - Chidmn.AreaHeight) / 2 / size - (minY + maxY) / 2f;
    }

    /// <summary>
    /// Lays klme across the first free letter of a laid word, oldest first, where fits agrees. k
    /// also indexes finalWrd, since each word is laid once, in order.
    /// </summary>
    private bool crossWord(string klme, int k, bool apart)
    {
        foreach (KlmeScript laid in finalWrd)
        {
            for (int q = 0; q < laid.getklme().Length; q++)
            {
                HarfScript cross = laid.gethorfs()[q];
                // Each cell takes at most one crossing.
                if (cross.isMoshtrk() || cross.getConctedKlme() != -1)
                {
                    continue;
                }
                for (int p = 0; p < klme.Length; p++)
                {
                    if (klme[p] != laid.getklme()[q])
                    {
                        continue;
                    }
                    bool across = !laid.isAcross();
                    KlmeScript word = across
                        ? new KlmeScript(klme, cross.getxHrf() + p, cross.getyHrf(), true)
                        : new KlmeScript(klme, cross.getxHrf(), cross.getyHrf() + p, false);
                    if (fits(word, p, apart))
                    {
                        lay(word, p);
                        cross.setConctedKlme(k);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //every cell but the crossing is free; apart: no letter beside the word or at its ends either
    private bool fits(KlmeScript word, int p, bool apart)
    {
        List<HarfScript> horfs = word.gethorfs();
        // The step to the next letter: across words go toward smaller x, down words toward smaller
        // y. Swapped, it steps to either side of the word.
        int dx = word.isAcross() ? -1 : 0, dy = word.isAcross() ? 0 : -1;
        for (int i = 0; i < horfs.Count; i++)
        {
            int x = horfs[i].getxHrf(), y = horfs[i].getyHrf();
            if (i == p)
            {
                continue;
            }
            if (grid.ContainsKey((x, y)))
            {
                return false;
            }
            if (apart && (grid.ContainsKey((x + dy, y + dx)) || grid.ContainsKey((x - dy, y - dx))))
            {
                return false;
            }
        }
        int endX = horfs[0].getxHrf(), endY = horfs[0].getyHrf();
        return !apart || (!grid.ContainsKey((endX - dx, endY - dy)) &&
                          !grid.ContainsKey((endX + horfs.Count * dx, endY + horfs.Count * dy)));
    }

    private void lay(KlmeScript word, int p)
    {
        for (int i = 0; i < word.getklme().Length; i++)
        {
            // The earlier word already holds this cell, so it is only marked shared.
            if (i == p)
            {
                word.gethorfs()[i].setMoshtrk(true);
            }
            else
            {
                grid[(word.gethorfs()[i].getxHrf(), word.gethorfs()[i].getyHrf())] = word.getklme()[i];
            }
        }
        finalWrd.Add(word);
    }

    public List<KlmeScript> getfinalWrd()
    {
        return finalWrd;
    }
    public float getAddX()
    {
        return addX;
    }
    public float getAddY()
    {
        return addY;
    }
    public float getSize()
    {
        return size;
    }
}
