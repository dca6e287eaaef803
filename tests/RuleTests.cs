/*
 * Checks the rules under the player's view. It opens every level of every season by calling inBrd
 * and inMp directly, with fsl and numLvs set by reflection, and asserts on answers, box layout and
 * crossword links. Further tests cover the dictionary copy, the shaping done by Fa, hints without
 * enough coins, the extra-word card limit, and wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    static GameManagerScript Game => Play.Script<GameManagerScript>();

    // every level of the 23 seasons, opened on the board as a tap on its button opens it
    static IEnumerable<(string[] answer, bool crss, List<GameObject> boxes)> EveryLevel()
    {
        Play.Start("Scene1", 100, false, ("GYOhpNm", 9));
        GameManagerScript game = Game;
        for (int fsl = 0; fsl < 23; fsl++)
        {
            // Levels per season are 5, 5, 10, 15, then 20 for each later season: 35 plus 19 times
            // 20 makes 415 levels.
            int count = fsl < 2 ? 5 : fsl == 2 ? 10 : fsl == 3 ? 15 : 20;
            for (int lvl = 0; lvl < count; lvl++)
            {
                // Written before every inBrd so that the board opens the intended season and level
                // count.
                typeof(GameManagerScript).GetField("fsl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, fsl);
                typeof(GameManagerScript).GetField("numLvs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, count);
                game.inBrd(lvl);
                // The sequence is lazy, so the caller checks each level's boxes before inMp runs
                // and the next level is opened.
                yield return (Play.Field<string[]>(game, "answer"), Play.Field<bool>(game, "crss"), game.getWrdAns());
                game.inMp();
            }
        }
    }

    // every box inside the answer area, and no two on one another
    static void FitApart(List<GameObject> boxes)
    {
        // Tolerance for float rounding in the layout.
        const float e = 0.001f;
        foreach (GameObject box in boxes)
        {
            float s = box.FindComponent<SpriteRenderer>().size.x;
            Vector3 p = box.transform.localPosition;
            // The box's edges, using half its sprite width, must stay within half of AreaWidth
            // across, below half of MaxSize at the top, and above minus AreaHeight at the bottom.
            Assert.True(System.Math.Abs(p.x) + s / 2 <= Chidmn.AreaWidth / 2 + e && p.y + s / 2 <= Chidmn.MaxSize / 2 + e && p.y - s / 2 >= -Chidmn.AreaHeight - e);
            // Two boxes overlap when their centres are closer than one box width on both axes.
            // This box's width is used for the other box too.
            Assert.DoesNotContain(boxes, o => o != box && System.Math.Abs(o.transform.localPosition.x - p.x) < s - e && System.Math.Abs(o.transform.localPosition.y - p.y) < s - e);
        }
    }

    [Fact]
    public void CreatData_ReadsATwoDigitLevelWithItsRepeatedLetter()
    {
        // Level 17 of season 4 has a two-digit level number.
        Play.Board(17, season: 4);
        Assert.Equal("خرداد،رخداد،خرد،داد،خدا،درد", string.Join("،", Play.Field<string[]>(Game, "answer")));
        Assert.Equal("", Play.Field<string>(Game, "addHrf"));
        // Sorted, the wheel letters equal the first answer's letters, with the repeated letter
        // appearing twice and no extra letter added.
        Assert.Equal("خرداد".OrderBy(c => c), Game.getWrdBtn().Select(b => b.GetComponent<WordScript>().getHarf()[0]).OrderBy(c => c));
    }

    [Fact]
    public void Chidmn_EveryPlainLevelsBoxesFitTheAnswerAreaApart()
    {
        foreach ((string[] answer, bool crss, List<GameObject> boxes) in EveryLevel().Where(l => !l.crss))
        {
            // A plain level has one box for each letter of each answer.
            Assert.Equal(answer.Sum(a => a.Length), boxes.Count);
            FitApart(boxes);
        }
    }

    [Fact]
    public void CrossManager_EveryCrosswordLevelLaysAllWordsEachCrossingOneLaidBefore()
    {
        int levels = 0;
        foreach ((string[] answer, bool crss, List<GameObject> boxes) in EveryLevel().Where(l => l.crss))
        {
            levels++;
            List<WordScript> ws = boxes.Select(b => b.GetComponent<WordScript>()).ToList();
            Assert.Equal(answer.Sum(a => a.Length), ws.Count);
            for (int k = 0; k < answer.Length; k++)
            {
                // Word 0 has no hidden shared box, and each later word has exactly one.
                List<WordScript> hidden = ws.Where(w => w.getNumKlm() == k && w.isMoshtrk()).ToList();
                Assert.Equal(k == 0 ? 0 : 1, hidden.Count);
                foreach (WordScript h in hidden)
                {
                    // The box linked to word k lies in an earlier word at the same position and
                    // holds the same letter. The hidden duplicate is inactive.
                    WordScript other = ws.Single(w => w.getConctedKlme() == k);
                    Assert.True(other.getNumKlm() < k && !h.gameObject.activeSelf);
                    Assert.Equal(h.transform.localPosition, other.transform.localPosition);
                    Assert.Equal(answer[k][h.getNumWrd()], answer[other.getNumKlm()][other.getNumWrd()]);
                }
            }
            // Every word except the first is linked once, giving answer.Length minus 1 links.
            Assert.Equal(answer.Length - 1, ws.Count(w => w.getConctedKlme() != -1));
            // Hidden shared boxes are left out, since they sit on top of their partners by design.
            FitApart(boxes.Where(b => b.activeSelf).ToList());
        }
        // Of the 415 levels, 46 are crosswords.
        Assert.Equal(46, levels);
        Assert.Equal(2, new CrossManager(new[] { "پیر", "شل" }).getfinalWrd().Count);
    }

    [Fact]
    public void CheckPersonsName_AFoundWordIsMarkedInThePlayersCopyOnly()
    {
        Application.persistentDataPath = null;
        string shipped = Path.Combine(Application.streamingAssetsPath, "dicWord.db");
        byte[] before = File.ReadAllBytes(shipped);
        // The first call marks the word, and the second reports 1 for it. The shipped file's bytes
        // stay unchanged, so the marking goes to a separate copy.
        new DataService("dicWord.db").checkPersonsName("پری");
        Assert.Equal(1, new DataService("dicWord.db").checkPersonsName("پری"));
        Assert.Equal(before, File.ReadAllBytes(shipped));
    }

    [Fact]
    public void Fa_ShapesEachLetterForItsPlaceAndDrawsEachLineLeftToRight()
    {
        // Each letter becomes its positional presentation form, and the characters come out in
        // reverse order, last letter first.
        Assert.Equal("\uFEDE\uFED0\uFEB7", Play.Fa("شغل"));
        Assert.Equal("\uFE8F\uFEA9\uFE8D", Play.Fa("ادب"));
        // Lam followed by alef becomes a single ligature character.
        Assert.Equal(("\uFEFC\uFE92\uFED7", "\uFEFB"), (Play.Fa("قبلا"), Play.Fa("لا")));
        // Each line is reversed on its own: word order flips, while runs of digits and Latin stay
        // in reading order, so "ab 3/5" becomes "3/5 ab".
        Assert.Equal("12 \uFEEA\uFEE0\uFEA3\uFEAE\uFEE3\n3/5 ab", Play.Fa("مرحله 12\nab 3/5"));
    }

    [Fact]
    public void Hints_WithoutTheCoinsSayNotEnoughAndHlpOneOpensTheShop()
    {
        // hlpAll costs 50, taking 104 to 54.
        Play.Board(0, 104);
        Play.Do("press hlpAll");
        Assert.Equal((54, "شغل"), (Play.Coins, Play.Shown(0, 3)));
        Play.Do("press hlpOne");
        // At 54 coins hlpOne shows the not-enough message, charges nothing, fills nothing, and
        // opens the shop.
        Assert.Equal((Play.Fa("سکه کافی ندارید!"), 54, ""), (Play.Text("TextError"), Play.Coins, Play.Box(1, 0)));
        Assert.True(Play.Field<GameObject>(Game, "Ss").activeSelf);
        Play.Do("press hideShop");
        // At 54 coins, hlpAll fills nothing and charges nothing either.
        Play.Do("press hlpAll");
        Assert.Equal((54, ""), (Play.Coins, Play.Shown(1, 2)));
    }

    [Fact]
    public void CardLimit_OpensDialogCrtAndGetCrtMkhPays25AndRaisesTheLimitUpTo45()
    {
        foreach ((int limit, int next) in new[] { (5, 15), (45, 45) })
        {
            // The card count starts one below the limit, so one extra word reaches it and opens
            // DialogCrt.
            Play.Board(1, more: new (string, object)[] { ("GloMkh", limit - 1), ("UlyMkLim", limit) });
            Play.Spell("پری");
            Assert.True(Game.DialogCrt.activeSelf);
            Assert.Equal(Play.Fa(limit + "/" + limit), Play.Text("MkhTxt"));
            Play.Do("press getCrtMkh");
            // getCrtMkh adds 25 coins, 100 to 125, and resets the counter to 0. The limit goes
            // from 5 to 15, while 45 stays at 45.
            Assert.Equal((125, next, Play.Fa("0/" + next)), (Play.Coins, PlayerPrefs.GetInt("UlyMkLim"), Play.Text("MkhTxt")));
        }
    }

    [Fact]
    public void Win_APlainLevelOpensTheNextTheFlagMovesOnAndAnOldLevelPaysNothing()
    {
        Play.Board(0);
        Play.Spell("شل");
        Play.Spell("شغل");
        // Winning level 0 pays 6 coins and saves level 1, with the season still 0.
        Assert.Equal((106, 1, 0), (Play.Coins, PlayerPrefs.GetInt("yWhlv"), PlayerPrefs.GetInt("qWhfs")));
        Play.Do("press back");
        Transform next = Play.Find("BtnHolder").transform.GetChild(1);
        Assert.Equal("lvlBt", next.tag);
        Play.Do("wait 3");
        // After the wait the flag has moved to button 1.
        Assert.True(Play.FlagOn(next));
        Play.TapLevel(0);
        Play.Spell("شل");
        Play.Spell("شغل");
        // Replaying the finished level 0 pays nothing and leaves the saved level at 1.
        Assert.Equal((106, 1), (Play.Coins, PlayerPrefs.GetInt("yWhlv")));
    }
}
