/*
 * Drives the menu scene through Play: each test seeds coins and saved keys, presses buttons or
 * keys, and checks dialogs, texts, coins, PlayerPrefs, and the Application, purchase and video
 * fakes. Purchase results come from BazaarIAB.letPurchasesThrough and video answers from
 * Tapsell.setTestAnswer, and every Play.Start resets both.
 */
using System;
using System.Linq;
using BazaarPlugin;
using TapsellSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// What a player does in the menu scene.
public class MenuTests
{
    static MenuButtonScript Menu => Play.Script<MenuButtonScript>();

    [Fact]
    public void OpenMenu_ShowsSavedLevelAndSeasonBadges()
    {
        // Counts how often billingSupportedEvent fires while the menu starts. The handler is
        // removed before the asserts because the event is static and would otherwise keep counting
        // in later tests.
        int supported = 0;
        Action count = () => supported++;
        IABEventManager.billingSupportedEvent += count;
        Play.Start("Menu", 500, false, ("yWhlv", 3), ("qWhfs", 1));
        IABEventManager.billingSupportedEvent -= count;
        Assert.Equal(1, supported);
        // The level label uses two spaces before the number.
        Assert.Equal(Play.Fa("مرحله  3"), Play.Text("TextLvl"));
        // With qWhfs at 1 the badge and its dialog show. At 3, as the next start checks, no badge
        // shows.
        Assert.NotNull(Play.Find("Badge"));
        Assert.NotNull(Play.Find("BadgeDialog"));

        Play.Start("Menu", 500, false, ("qWhfs", 3));
        Assert.Null(Play.Find("Badge"));
    }

    [Fact]
    public void DailyReward_OnlyADayAfterTheLastAndWithFewCoins()
    {
        // Current time in milliseconds, since a tick is 100 ns. 86400000 ms is one day.
        long now = DateTime.Now.Ticks / 10000;
        // The last reward was one day and one second ago, so the daily dialog opens and adds
        // between 15 and 25 coins.
        Play.Start("Menu", 100, false, ("BrThDy", "" + (now - 86400000 - 1000)));
        Assert.True(Menu.DyDlg.activeSelf);
        Assert.InRange(Play.Coins, 115, 125);
        // The dialog text names the amount added, which is the new balance minus 100.
        Assert.Contains(Play.Fa("" + (Play.Coins - 100)), Menu.DyDlg.transform.GetChild(0).GetChild(2).gameObject.FindComponent<UnityEngine.UI.Text>().text);
        Play.Do("press ClsDy");
        Assert.False(Menu.DyDlg.activeSelf);

        // No reward 23 h 59 min after the last one. No reward two days later either, when the
        // balance is already 400.
        foreach ((int coins, long last) in new[] { (100, now - 86400000 + 60000), (400, now - 2 * 86400000) })
        {
            Play.Start("Menu", coins, false, ("BrThDy", "" + last));
            Assert.False(Menu.DyDlg.activeSelf);
            Assert.Equal(coins, Play.Coins);
        }
    }

    [Fact]
    public void Play_ClosesTheDoorAndLoadsTheGameAfterASecond()
    {
        Play.Start("Menu");
        Play.Do("press OnClicked");
        Assert.NotNull(Play.Find("Door"));
        // Half a second after the press the scene is still Menu, and by 1.5 s it is Scene1.
        Play.Do("wait 0.5");
        Assert.Equal("Menu", SceneManager.activeScene);
        Play.Do("wait 1");
        Assert.Equal("Scene1", SceneManager.activeScene);
    }

    [Fact]
    public void About_TelegramAndInstagramPayFiftyOnceEach()
    {
        Play.Start("Menu");
        Play.Do("press OpenAbout");
        Assert.Equal("+50", Play.Text("TeleTxt"));
        // Each button is pressed twice. Each press is followed by a pause and resume, so the scene
        // sees the app go away and return.
        foreach (string button in new[] { "TeleButton", "InsButton", "TeleButton", "InsButton" })
        {
            Play.Do("press " + button);
            Play.Do("pause");
            Play.Do("resume");
        }
        // Only two distinct links are opened, and the coins grow by 50 per network only once: 100
        // becomes 200.
        Assert.Equal(new[] { "tg://join?invite=EXAMPLE_INVITE_CODE", "instagram://user?username=example_app" }, Application.openedURLs.Distinct());
        Assert.Equal(200, Play.Coins);
        Play.Do("press CloseAbout");
        Assert.False(Menu.About.activeSelf);
        Play.Do("press OpenAbout");
        // Once both rewards are paid, both labels show "___" instead of +50.
        Assert.Equal("___", Play.Text("TeleTxt"));
        Assert.Equal("___", Play.Text("InsTxt"));
    }

    [Fact]
    public void Shop_PurchaseIsUnpaidByDefaultAndAPackLetThroughPaysItsCoins()
    {
        Play.Start("Menu");
        Play.Do("press enterShop");
        Assert.True(Menu.SS.activeSelf);
        // Purchases start off, so the pack fails and the coins stay at 100.
        Play.Do("press bItmOne");
        Assert.Equal(Play.Fa("خرید تکمیل نشد..."), Menu.Dialog.transform.GetChild(0).gameObject.FindComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(100, Play.Coins);
        BazaarIAB.letPurchasesThrough(true);
        Play.Do("press bItmOne");
        // Once purchases go through, the first pack adds 450: 100 becomes 550, and itemPk1 is set
        // to 1.
        Assert.Equal((550, 1), (Play.Coins, PlayerPrefs.GetInt("itemPk1")));
        Assert.Equal(Play.Fa("+450 سکه اضافه شد"), Menu.Dialog.transform.GetChild(0).gameObject.FindComponent<UnityEngine.UI.Text>().text);
        Play.Do("press hideShop");
        Assert.False(Menu.SS.activeSelf);
    }

    [Fact]
    public void VideoReward_AddsTwentyCoins()
    {
        Play.Start("Menu");
        Play.Do("press inV");
        Assert.Equal(120, Play.Coins);
        // The expected message starts with a space, and only its start is compared.
        Assert.StartsWith(Play.Fa(" +20 سکه اضافه شد"), Menu.Dialog.transform.GetChild(0).gameObject.FindComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void VideoReward_NoAdErrorAndNoNetworkEachSayTheirMessage()
    {
        Play.Start("Menu");
        // Each test answer shows its own dialog message and pays nothing, so the coins end at 100.
        foreach ((string answer, string message) in new[] {
            ("noAd", "در حال حاضر ویدیویی برای نمایش وجود\nندارد لطفا بعدا تلاش کنید "),
            ("error", "خطا! اینترنت را چک کنید و\nدوباره امتحان کنید ..."),
            ("noNetwork", "لطفا اینترنت را چک کنید و\nدوباره امتحان کنید ...") })
        {
            Tapsell.setTestAnswer(answer);
            Play.Do("press inV");
            Assert.Equal(Play.Fa(message), Menu.Dialog.transform.GetChild(0).gameObject.FindComponent<UnityEngine.UI.Text>().text);
        }
        Assert.Equal(100, Play.Coins);
    }

    [Fact]
    public void Exit_EscapeOpensTheDialogAndExitGameQuits()
    {
        Play.Start("Menu");
        Play.Do("key Escape");
        Assert.True(Menu.ExitDialog.activeSelf);
        Play.Do("press ExitGame");
        // The fake Application records the quit request instead of quitting.
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelButtons_ChangeTheSavedLevelAndDeleteClearsAll()
    {
        Play.Start("Menu");
        // Two presses up and one down leave the saved level at 1.
        Play.Do("press levelup");
        Play.Do("press levelup");
        Play.Do("press leveldown");
        Assert.Equal(1, PlayerPrefs.GetInt("yWhlv"));
        Assert.Equal(Play.Fa("مرحله  1"), Play.Text("TextLvl"));
        Play.Do("press deletKey");
        // deletKey removes both the level key and the coin key lxRvCl.
        Assert.False(PlayerPrefs.HasKey("yWhlv") || PlayerPrefs.HasKey("lxRvCl"));
    }
}
