using System;

//arrangement of a level's answer boxes: one column of words, or two where that gives bigger boxes
public class Chidmn
{
    //the answer area: its width, its height from the first row down, and the biggest box
    public const float AreaWidth = 6.4f, AreaHeight = 5f, MaxSize = 1f;
    //words in the first column, 100 where one column holds them all
    private int parsh;
    private float addX, size, space;

    public Chidmn(int count, int firstLength)
    {
        float one = fit(firstLength, count);
        float two = fit(2 * firstLength + 1, (count + 1) / 2);
        if (count > 1 && two > one)
        {
            parsh = (count + 1) / 2;
            setSize(two);
        }
        else
        {
            parsh = 100;
            setSize(one);
        }
        addX = size / 2 * (firstLength - 1);
    }

    //two columns: the first word of each column, with a box's gap between them, centred
    public void updateChid(int firstLength, int secondLength)
    {
        setSize(fit(firstLength + secondLength + 1, parsh));
        addX = size * (firstLength + secondLength) / 2;
    }

    //box size that lets letters across and rows down fit the area
    private float fit(int letters, int rows)
    {
        return Math.Min(MaxSize, Math.Min(AreaWidth / letters, AreaHeight / rows));
    }

    private void setSize(float size)
    {
        this.size = size;
        space = size;
    }

    public int getParsh()
    {
        return parsh;
    }
    public float getAddX()
    {
        return addX;
    }
    public float getSize()
    {
        return size;
    }
    public float getSpace()
    {
        return space;
    }
}
