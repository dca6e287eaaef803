/*
 * Drives the game scene through Play as a player would: each test seeds coins and saved keys,
 * opens the map or a level board, then presses, taps, drags over letters and waits, and asserts on
 * shown text, tags, positions, sounds and the PlayerPrefs keys the scene writes. PlayerPrefs, the
 * Application fields and the purchase and video fakes are static and shared, so each test begins
 * with Play.Start or Play.Board, which clears them. Persian expectations go through Play.Fa so
 * that they match the shaped text the scene displays.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using BazaarPlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// What a player does in the game scene.
public class GameTests
{
    /// <summary>
    /// Looked up on every use, so it always follows the scene loaded by the latest Play.Start.
    /// </summary>
    static GameManagerScript Game => Play.Script<GameManagerScript>();
    /// <summary>
    /// Reads the Dialog field by reflection, whether it is public or not, and takes the Text under
    /// its first child, where purchase and reward messages appear.
    /// </summary>
    static string DialogText => Play.Field<GameObject>(Game, "Dialog").transform.GetChild(0).gameObject.FindComponent<Text>().text;

    [Fact]
    public void Map_ShowsTheSeasonsButtonsLockedPastTheProgressAndTheFlag()
    {
        // Season 2 with saved level 5 and previous level 4. The season label asserted below shows
        // 3, one above the saved index.
        Play.Start("Scene1", 300, false, ("qWhfs", 2), ("qWhbeffs", 2), ("yWhlv", 5), ("yWhbefl", 4));
        Transform holder = Play.Find("BtnHolder").transform;
        // This season's map page holds ten level buttons.
        Assert.Equal(10, holder.childCount);
        Play.Do("wait 0.2");
        Play.Do("press Setting SettingPanel");
        // The press plays clip 9 of allaudio.
        Assert.Same(Game.allaudio[9], Game.GetComponent<AudioSource>().lastPlayed);
        // Buttons 0 to 5 are open because level 5 is the saved one. Buttons 6 to 9 carry the
        // locked tag.
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(i <= 5 ? "lvlBt" : "lvlBtLock", holder.GetChild(i).tag));
        Play.Do("wait 4");
        // After the wait, the flag has moved from the previous level's button to button 5.
        Assert.True(Play.FlagOn(holder.GetChild(5)));
        // Throughout the game scene the datC counter reads ten below the stored coins, so 300
        // shows as 290.
        Assert.Equal("290", Play.Text("datC"));
        Assert.Equal(Play.Fa("فصل3"), Play.Text("LvlTxt"));
        // The first pass checks season 2 with its 10 buttons. fslDown then moves to season 1,
        // which has 5 buttons, and the second pass checks those.
        foreach (int count in new[] { 10, 5 })
        {
            holder = Play.Find("BtnHolder").transform;
            var places = Enumerable.Range(0, count).Select(i => holder.GetChild(i).position).ToList();
            // Every button lies on screen, within 3.2 units across and 6 units up or down of the
            // centre.
            Assert.All(places, p => Assert.True(System.Math.Abs(p.x) < 3.2 && System.Math.Abs(p.y) < 6));
            // Single matches only the button itself, so no two buttons sit within one unit of each
            // other on both axes.
            Assert.All(places, p => Assert.Single(places, o => System.Math.Abs(o.x - p.x) < 1 && System.Math.Abs(o.y - p.y) < 1));
            Play.Do("press fslDown");
        }
    }

    [Fact]
    public void Seasons_BrowseFinishedOnesOnlyAndPastTheLastOpenTheStore()
    {
        Play.Start("Scene1", 100, false, ("qWhfs", 1), ("qWhbeffs", 1));
        // Season 1 is the saved season, so fslDown shows the first season, and fslUp returns to
        // it.
        Play.Do("press fslDown");
        Assert.Equal(Play.Fa("فصل1"), Play.Text("LvlTxt"));
        Play.Do("press fslUp");
        Assert.Equal(Play.Fa("فصل2"), Play.Text("LvlTxt"));
        // A second fslUp is refused because season 1 is the saved season and is not finished; an
        // error text appears instead.
        Play.Do("press fslUp");
        Assert.Equal(Play.Fa("ابتدا این فصل را تمام کنید"), Play.Text("TextError"));

        // Index 23 is past the last of the 23 seasons. Tapping its first button opens the store
        // page instead of a board.
        Play.Start("Scene1", 100, false, ("qWhfs", 23), ("qWhbeffs", 23));
        Play.TapLevel(0);
        Assert.Equal(new[] { "https://cafebazaar.ir/app/ir.bririvan.Morshed/?l=fa" }, Application.openedURLs);
    }

    [Fact]
    public void OpenALevel_ShowsTheWheelTheBoxesAndTheTitle()
    {
        // Level 2 of season 0 is a challenge level: its wheel has three letters and its last box
        // comes already filled.
        Play.Board(2);
        Assert.Equal(3, Play.Find("WrdCircle").transform.childCount);
        Assert.Contains(Play.Fa("چالش"), Play.Text("StrtTxtLV"));
        // Empty boxes are drawn as "?", so the string shows which boxes are filled.
        Assert.Equal("??ح", string.Concat(Enumerable.Range(0, 3).Select(i => Play.Box(0, i) == "" ? "?" : Play.Box(0, i))));
        // The pre-filled box is tinted, with its red channel at 249.
        Assert.Equal(249, ((Color32)Play.Find("0ans2").FindComponent<SpriteRenderer>().color).r);
        Play.Do("press back");
        Play.TapLevel(0);
        Assert.Equal(Play.Fa("مرحله1"), Play.Text("StrtTxtLV"));
        // Level 0 lays out five boxes under Ansbkgg.
        Assert.Equal(5, Play.Find("Ansbkgg").transform.childCount);
        Play.Do("press back");
        Play.TapLevel(1);
        // Level 1 is a crossword: its title gains a second line, and its boxes are named CrssAns.
        Assert.Equal(Play.Fa("مرحله2\n)جدولی("), Play.Text("StrtTxtLV"));
        Assert.NotNull(Play.Find("0CrssAns0"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MakeWords_ARightWordFillsItsBoxesAndIsSaved(bool uiRaycast)
    {
        // Runs once with board taps and once with UI raycast input, where Board presses inBrd
        // instead of tapping the map button.
        Play.Board(0, ui: uiRaycast);
        Play.Spell("شل");
        Play.Do("wait 0.5");
        Assert.Equal("شل", Play.Shown(1, 2));
        // Found words are saved under xRdAns plus season, L, level and word index, which here is
        // season 0, level 0, word 1.
        Assert.Equal("شل", PlayerPrefs.GetString("xRdAns0L01"));
        Play.Spell("شل");
        // Spelling the same word again is reported as already found.
        Assert.Equal(Play.Fa("این جواب رو پیدا کردی"), Play.Text("TextError"));
        Play.Spell("ش");
        // A one-letter drag forms no word and plays clip 11.
        Assert.Same(Game.allaudio[11], Game.GetComponent<AudioSource>().lastPlayed);
    }

    [Fact]
    public void ExtraWords_ADictionaryWordAddsACardOnce()
    {
        // Packs dicWord.db into a temporary zip under assets/, so the scene must read the
        // dictionary through a jar:file path, as it does inside an Android package.
        string package = Path.Combine(Path.GetTempPath(), "morshed-" + System.Guid.NewGuid().ToString("N") + ".apk");
        using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
        {
            zip.CreateEntryFromFile(Path.Combine(Application.streamingAssetsPath, "dicWord.db"), "assets/dicWord.db");
        }
        Play.Start("Scene1", 100, false, ("yWhlv", 1), ("yWhbefl", 1), ("GYOhpNm", 9));
        // Set after Start, because Start resets streamingAssetsPath to null.
        Application.streamingAssetsPath = "jar:file://" + package + "!/assets";
        Play.TapLevel(1);
        Play.Spell("پری");
        // The first extra word raises the card counter to 1 out of a limit of 5.
        Assert.Equal(Play.Fa("1/5"), Play.Text("MkhTxt"));
        Assert.Equal(Play.Fa("یک کلمه اضافه پیدا شد"), Play.Text("TextError"));
        Play.Spell("پری");
        Assert.Equal(Play.Fa("قبلا پیداش کردی !"), Play.Text("TextError"));
        // A second arrangement of the same letters leaves both the counter and GloMkh at 1.
        Play.Spell("ریپ");
        Assert.Equal(Play.Fa("1/5"), Play.Text("MkhTxt"));
        Assert.Equal(1, PlayerPrefs.GetInt("GloMkh"));

        // A fresh Start wipes GloMkh, so on this season 2 board the counter and the key both stay
        // at zero.
        Play.Board(2, season: 2);
        Play.Spell("سر");
        Assert.Equal((Play.Fa("0/5"), 0), (Play.Text("MkhTxt"), PlayerPrefs.GetInt("GloMkh")));
    }

    [Fact]
    public void Crossword_AFoundWordWritesItsCrossingLetterIntoTheOtherWord()
    {
        Play.Board(1);
        Play.Spell("پر");
        Play.Do("wait 0.5");
        // Exactly one box is linked to word 1. It belongs to word 0, and once word 1 is found it
        // shows that word's letter at its own index.
        WordScript crossing = Game.getWrdAns().Select(b => b.GetComponent<WordScript>()).Single(w => w.getConctedKlme() == 1);
        Assert.Equal(0, crossing.getNumKlm());
        Assert.Equal("پیر".Substring(crossing.getNumWrd(), 1), crossing.GetComponentInChildren<TextMesh>().text);
        // Only the crossing letter is saved for the unfound word 0, and its other letters are kept
        // as "?".
        Assert.Equal("پ??", PlayerPrefs.GetString("xRdAns0L10"));

        Play.Board(1, 200, season: 1);
        // Two letter hints followed by the two spelled words finish the level, so the saved level
        // goes from 1 to 2.
        Play.Do("press hlpOne");
        Play.Do("press hlpOne");
        Play.Spell("رگ");
        Play.Spell("گبر");
        Assert.Equal(2, PlayerPrefs.GetInt("yWhlv"));
    }

    [Fact]
    public void Win_TheSeasonsLastLevelOpensTheNextSeasonWhichSlidesIn()
    {
        // Level 4 is the last of season 1's five levels, so these three words finish the season.
        Play.Board(4, season: 1);
        Play.Spell("مکر");
        Play.Spell("کمر");
        Play.Spell("رک");
        Assert.NotNull(Play.Find("WinPanel"));
        // The win pays 6 coins, taking 100 to 106. The season key moves to 2 and the level key
        // resets to 0.
        Assert.Equal(106, Play.Coins);
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("qWhfs"), PlayerPrefs.GetInt("yWhlv")));
        Play.Do("wait 4.2");
        // The counter settles at 96, ten below the 106 stored.
        Assert.Equal("96", Play.Text("datC"));
        Play.Do("press back");
        Assert.NotNull(Play.Find("NewSeason"));
        Transform before = Play.Find("BtnHolderfake").transform;
        Assert.Equal(new[] { "lvbtn", "item2Sprite", "item1Sprite", "lvbtn", "item2Sprite" }, Enumerable.Range(0, 5).Select(i => before.GetChild(i).gameObject.FindComponent<SpriteRenderer>().sprite.name));
        // The new season slides in only after this press, and the fake holder and the old map line
        // are removed once the wait ends.
        Play.Do("press HoldrMvePermission");
        Play.Do("wait 9");
        // The ?? operator yields null only when neither object is present.
        Assert.Null(Play.Find("BtnHolderfake") ?? Play.Find("LineMpBef"));
        Assert.True(Play.Find("BtnHolder").transform.localPosition.y <= 0);
        Assert.Equal(Play.Fa("فصل3"), Play.Text("LvlTxt"));
    }

    [Fact]
    public void Hints_OneLetterFor45AndAWholeWordFor50()
    {
        // With 200 coins, hlpOne costs 45 and fills word 0's first box, so 200 becomes 155. hlpAll
        // then costs 50 and fills the whole word: 155 becomes 105.
        Play.Board(0, 200);
        Play.Do("press hlpOne");
        Assert.Equal((155, "ش"), (Play.Coins, Play.Box(0, 0)));
        Play.Do("press hlpAll");
        Assert.Equal((105, "شغل"), (Play.Coins, Play.Shown(0, 3)));
        Play.Do("press hlpAll");
        // The second hlpAll fills the last word and wins the level: 105 minus 50 plus the 6 win
        // coins gives 61, and the saved level becomes 1.
        Assert.Equal((61, 1), (Play.Coins, PlayerPrefs.GetInt("yWhlv")));

        Play.Board(1, 200);
        Play.Do("press hlpOne");
        // A letter hint on the crossword level 1 costs the same 45.
        Assert.Equal((155, "پ"), (Play.Coins, Play.Box(0, 0)));
    }

    [Fact]
    public void Shuffle_TurnsTheWheelAndShufflesTheLetters()
    {
        Play.Board(0, season: 4);
        string Wheel() => string.Concat(Game.getWrdBtn().Select(b => b.GetComponentInChildren<TextMesh>().text));
        string before = Wheel();
        // Presses shuffle up to 20 times until the order changes, because a shuffle can land on
        // the same order.
        for (int n = 0; n < 20 && Wheel() == before; n++) Play.Do("press startRndMve");
        Assert.Equal("Rotate", Play.Find("WrcBk").GetComponent<Animator>().lastTrigger);
        Assert.All(Game.getWrdBtn(), b => Assert.True(b.GetComponent<Animator>().bools["CubeRot"]));
        Assert.NotEqual(before, Wheel());
        // The shown wheel equals shuflekalame and holds the same letters as before, compared in
        // sorted order.
        Assert.Equal((Game.shuflekalame, string.Concat(before.OrderBy(c => c))), (Wheel(), string.Concat(Wheel().OrderBy(c => c))));
        Play.Spell("بالا");
        Assert.Equal("بالا", PlayerPrefs.GetString("xRdAns4L01"));
    }

    [Fact]
    public void Help_TeachesTheFirstLevelStepByStepAndPaysTheFirstHint()
    {
        // No GYOhpNm is saved here, unlike Board's default of 9, so the first-level help runs.
        Play.Start("Scene1");
        Play.TapLevel(0);
        // Only the first line of the help text is compared.
        Assert.StartsWith(Play.Fa("به بازی\" مرشد \"خوش آمدید").Split('\n')[0], Play.Text("HlpText").Split('\n')[0]);
        Play.Do("press CloseHlpBtn");
        // While the first help step runs, the second wheel letter carries no tag.
        Assert.Equal("Untagged", Game.getWrdBtn()[1].tag);
        Play.Spell("شل");
        Assert.Contains(Play.Fa("حالا با ساختن کلمه» شغل «این"), Play.Text("HlpText"));
        Play.Spell("شغل");
        Assert.Null(Play.Find("HlpPanel"));
        // Completing the tutorial words closes the help panel and leaves GYOhpNm at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("GYOhpNm"));

        // A help value of 5 on level 4 shows the help panel again.
        Play.Board(4, help: 5);
        Assert.NotNull(Play.Find("HlpPanel"));
        Play.Do("press hlpOne");
        // This hint is free: coins stay at 100 while GYOhpNm moves on to 6.
        Assert.Equal((100, 6), (Play.Coins, PlayerPrefs.GetInt("GYOhpNm")));
        Assert.Equal("ک", Play.Box(0, 0));
    }

    [Fact]
    public void Sound_SwitchesWithItsSpriteAndTheSettingsPanelOpensAndCloses()
    {
        Play.Start("Scene1");
        // A sound value of 1 means off: the sprite reads "off" and the AudioSource is disabled.
        // Pressing again writes 0 and shows "on".
        Play.Do("press OffOn");
        Assert.Equal(("off", 1, false), (Play.Find("OnOff").GetComponent<Image>().sprite.name, PlayerPrefs.GetInt("sound"), Game.GetComponent<AudioSource>().enabled));
        Play.Do("press OffOn");
        Assert.Equal(("on", 0), (Play.Find("OnOff").GetComponent<Image>().sprite.name, PlayerPrefs.GetInt("sound")));
        // The same button alternates the panel's ExDown and ExUp triggers.
        Play.Do("press Setting SettingPanel");
        Assert.Equal("ExDown", Play.Find("SettingPanel").GetComponent<Animator>().lastTrigger);
        Play.Do("press Setting SettingPanel");
        Assert.Equal("ExUp", Play.Find("SettingPanel").GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void Back_BoardToMapToMenuAndEverySecondTimeTheAdScene()
    {
        Play.Board(0);
        // On the board, Escape opens the exit dialog.
        Play.Do("key Escape");
        Assert.True(Game.ExitDialog.activeSelf);
        // The first back press leaves the board for the map, and the second closes the Door and
        // loads Menu after the wait.
        Play.Do("press back");
        Assert.NotNull(Play.Find("BtnHolder"));
        Play.Do("press back");
        Assert.NotNull(Play.Find("Door"));
        Play.Do("wait 1.2");
        Assert.Equal("Menu", SceneManager.activeScene);

        // With BAddCnnn saved as 1, a back press from the map loads Amngr instead.
        Play.Start("Scene1", 100, false, ("BAddCnnn", 1));
        Play.Do("press back");
        Assert.Equal("Amngr", SceneManager.activeScene);
    }

    [Fact]
    public void ShopInTheGame_UnpaidByDefaultAndEachPackPaysItsCoins()
    {
        Play.Start("Scene1");
        // Start turns purchases off, so the first pack fails with the incomplete-purchase message
        // and pays nothing.
        Play.Do("press enterShop");
        Play.Do("press bItmOne");
        Assert.Equal((Play.Fa("خرید تکمیل نشد..."), 100), (DialogText, Play.Coins));
        BazaarIAB.letPurchasesThrough(true);
        int coins = 100, pack = 1;
        // The four packs pay 450, 1300, 2700 and 6500 coins in turn. Each one sets its itemPk key,
        // numbered 1 to 4 by pack++, to 1.
        foreach ((string button, int paid) in new[] { ("bItmOne", 450), ("bItmtwo", 1300), ("bItmthree", 2700), ("bItmfour", 6500) })
        {
            Play.Do("press " + button);
            coins += paid;
            // The datC counter again shows ten below the running total.
            Assert.Equal((coins, "" + (coins - 10), 1), (Play.Coins, Play.Text("datC"), PlayerPrefs.GetInt("itemPk" + pack++)));
            Assert.Equal(Play.Fa("+" + paid + " سکه اضافه شد"), DialogText);
        }
    }

    [Fact]
    public void VideoRewardInTheGame_SeventeenFromTheMapTwentyFromTheBoard()
    {
        Play.Start("Scene1");
        // The first inV pays 17: 100 becomes 117, shown as 107.
        Play.Do("press inV 0");
        Assert.Equal((117, "107"), (Play.Coins, Play.Text("datC")));
        // The second inV pays 20, taking 117 to 137.
        Play.Do("press inV 1");
        Assert.Equal(137, Play.Coins);
    }

    [Fact]
    public void SavedBoards_AHalfSolvedLevelShowsItsFoundWords()
    {
        Play.Board(0);
        Play.Spell("شل");
        Play.Do("wait 0.5");
        // Leaving and reopening the level restores word 1 from its saved key, while word 0 stays
        // empty.
        Play.Do("press back");
        Play.TapLevel(0);
        Assert.Equal(("شل", ""), (Play.Shown(1, 2), Play.Box(0, 0)));
    }
}
