//places of a season's level buttons on its map: rows from the bottom up, winding across the screen
public class MpScript
{
    //the map's rows: five, from bottom to top, and the width the buttons take
    private const float firstRow = -4.8f, rowSpace = 2.4f, width = 4.8f;
    private int count, fsl;

    public MpScript(int count, int fsl)
    {
        this.count = count;
        this.fsl = fsl;
    }

    public float getxWord(int i)
    {
        int perRow = System.Math.Max(1, count / 5);
        int row = i / perRow;
        int place = row % 2 == 0 ? i % perRow : perRow - 1 - i % perRow;
        float x = perRow == 1 ? (row % 2 == 0 ? -width / 4 : width / 4) : -width / 2 + place * width / (perRow - 1);
        //every other season winds the other way
        return fsl % 2 == 0 ? x : -x;
    }

    public float getyWord(int i)
    {
        return firstRow + i / System.Math.Max(1, count / 5) * rowSpace;
    }
}
