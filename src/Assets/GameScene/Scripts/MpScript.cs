//places of a season's level buttons on its map: each higher than the one before, winding across the screen
public class MpScript
{
    //the map: the first button on its bottom row, the last on its top one, five rows apart, and the width the buttons take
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
        //back and forth across the width, one place a button
        int turn = System.Math.Max(1, perRow - 1);
        int place = i % (2 * turn) <= turn ? i % (2 * turn) : 2 * turn - i % (2 * turn);
        float x = perRow == 1 ? (i % 2 == 0 ? -width / 4 : width / 4) : -width / 2 + place * width / turn;
        //every other season winds the other way
        return fsl % 2 == 0 ? x : -x;
    }

    public float getyWord(int i)
    {
        return firstRow + i * 4 * rowSpace / System.Math.Max(1, count - 1);
    }
}
