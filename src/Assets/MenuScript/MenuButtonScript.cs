/*
 * Runs the main menu. `Start` loads saved progress from PlayerPrefs, sets up sound, the level
 * label and first-level panels, may grant a daily reward, then initialises billing. The `state`
 * field records which panel is open: it gates the Escape dialog and tells `hideDialog` what to
 * re-enable. Shop buttons start Bazaar purchases, which the billing listener completes by calling
 * `SaveCc`. The video button requests a Tapsell rewarded ad worth 20 coins. The social buttons
 * grant 50 coins once, on the next pause. Play animates a door and loads the game scene
 * asynchronously, holding activation for at least `doorDely` milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BazaarPlugin;
using TapsellSDK;




public class MenuButtonScript : MonoBehaviour
{
   

    /// <summary>
    /// Minimum time in milliseconds between starting the scene load and activating it, which leaves
    /// time for the door animation.
    /// </summary>
    private int doorDely = 1000;
    [SerializeField] private GameObject loadingUI;
    [SerializeField] private Slider loadingProgbar;
    [SerializeField] private Text loadingText;
    private AsyncOperation sceneAO;
    /// <summary>
    /// With `allowSceneActivation` false, Unity stops async progress at 0.9, so this marks "loaded,
    /// waiting to activate".
    /// </summary>
    private const float LOAD_READY_PERCENTAGE = 0.9f;

    private int lvl;
    private int lastfsl;
    private int sound;
    [SerializeField] private Text textlvl;
    /// <summary>
    /// Panel state: 0 idle, 1 shop, 2 video request, 3 about or intro panel, 18 daily reward;
    /// Escape works only in 0.
    /// </summary>
    private int state = 0;
    /// <summary>
    /// Overwritten by `load0` in `Start`; the saved default there is 100.
    /// </summary>
    private int coins = 110;
    private int coinsFk;
    private int tlCC;
    private int insCC;
    private int shwEmtz;
    private int frmMp;
    private bool teleClicked = false;
    private bool insClicked = false;
    private long day;
    private AudioSource audSource;
    //---------------------پاپ اپ
    public List<AudioClip> alllaudio = new List<AudioClip>();
    public GameObject SS;
    public GameObject Dialog;
    public GameObject ExitDialog;
    public GameObject About;
    public GameObject DyDlg;
    /// <summary>
    /// Holds the last ad returned by `requestAd`; it is cleared when that ad expires.
    /// </summary>
    public static TapsellAd ad = null;
    void Start() {

        load0();
        audSource = GetComponent<AudioSource>();
        // A saved `sound` of 1 means muted, so the background audio is disabled as well.
        if (sound == 1)
        {
        GameObject.Find("BackGr").GetComponent<AudioSource>().enabled = false;
            
        }
        textlvl.text = Fa.faConvert("مرحله  " + lvl);
        // Players at `lastfsl` 1 or 2 see an extra panel; the intro panel opens only while
        // `strdlg` is 0, and it is set to 1 so it appears once.
        if (lastfsl == 1 || lastfsl == 2)
        {
            GameObject.Find("BackGr").transform.GetChild(4).gameObject.SetActive(true);
            if (shwEmtz == 0)
            {
                state = 3;
                PlayerPrefs.SetInt("strdlg", 1);
                GameObject.Find("BackGr").transform.GetChild(5).gameObject.SetActive(true);
            }
        }
        // The daily check is skipped when `GfGmp` is nonzero, and the flag is reset to 0 right
        // after.
        if (frmMp == 0)
        {
            chkDy();
        }
        frmMp = 0;
        PlayerPrefs.SetInt("GfGmp", frmMp);
        string yourKey = "YOUR_BAZAAR_RSA_PUBLIC_KEY";
        BazaarIAB.init(yourKey);

    }

    private void chkDy()
    {
        // Only low balances qualify: `lastfsl` 2 with 350 coins passes (< 400), while `lastfsl` 5
        // with 350 fails (≥ 200).
        if (lastfsl <= 3 && coins < 400 || lastfsl > 3 && coins < 200)
        {
            // `Ticks / 10000` is milliseconds, so 86,400,000 below is 24 hours since the stored
            // reward time.
            long timeRemain=(System.DateTime.Now.Ticks/ 10000)-day;
            Debug.Log("timeRemain" + timeRemain);
            int dai= 86400000;
            if (timeRemain >= dai)
            {
                state = 18;
                DyDlg.SetActive(true);
                // `Random.Range` on ints excludes the upper bound, so the reward is 15 to 25
                // coins.
                int rwdDy = 10 + UnityEngine.Random.Range(5, 16);
                DyDlg.transform.GetChild(0).transform.GetChild(2).gameObject.GetComponent<Text>().text = Fa.faConvert("خوش آمدید ؛\nجایزه امروز " + rwdDy+" سکه\nهر روز بیا توی بازی و\nسکه جایزه بگیر");
                coins += rwdDy;
                PlaySound(alllaudio[2]);
                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                // Every coin save in this class also writes `lxRvClFk` as the balance minus 10.
                PlayerPrefs.SetInt("lxRvClFk", coins-10);
                day =System.DateTime.Now.Ticks / 10000;
                PlayerPrefs.SetString("BrThDy", day.ToString());
            }
        }

    }
    public void ClsDy()
    {
        state = 0;
        DyDlg.SetActive(false);
        PlaySound(alllaudio[0]);
        PlaySound(alllaudio[2]);

    }
    void Update() {
        // The exit dialog opens only from the idle state, so Escape does nothing while another
        // panel is open.
        if (Input.GetKeyDown(KeyCode.Escape) && state == 0)
        {
            ExitDialog.SetActive(true);
        }
    }
    public void ExitGame()
    {
        // Writing `sound` 0 means the next launch starts with sound on.
        PlayerPrefs.SetInt("sound", 0);
        Application.Quit();
    }

    public void OnClicked()
    {
        PlaySound(alllaudio[0]);
        GameObject.Find("BackGr").transform.GetChild(8).gameObject.SetActive(true);
        GameObject.Find("BackGr").transform.GetChild(8).gameObject.GetComponent<Animator>().SetTrigger("CloseDoor");
        ChangeScene("Scene1");



    }


    public void OpenAbout()
    {
        PlaySound(alllaudio[0]);
        state = 3;
        About.SetActive(true);
        if (tlCC == 1)
        {
            // Once a social reward has been claimed, its label is replaced with underscores.
            GameObject.Find("TeleTxt").GetComponent<Text>().text = "___";
        }
        if (insCC == 1)
        {
            GameObject.Find("InsTxt").GetComponent<Text>().text = "___";
        }
    }
    public void CloseAbout()
    {
        PlaySound(alllaudio[0]);
        state = 0;
        About.SetActive(false);
    }
    public void deletKey()
    {
        PlayerPrefs.DeleteAll();
    }
    public void levelup()
    {
        lvl++;
        PlayerPrefs.SetInt("yWhlv", lvl);
        textlvl.text = Fa.faConvert("مرحله  " + lvl);
    }
    public void leveldown()
    {
        lvl--;
        PlayerPrefs.SetInt("yWhlv", lvl);
        textlvl.text = Fa.faConvert("مرحله  " + lvl);
    }

    private void PlaySound(AudioClip soundClip)
    {
        // Sounds play only when `sound` is 0, meaning not muted.
        if (sound == 0)
        {
            audSource.PlayOneShot(soundClip);

        }
    }

    /// <summary>
    /// Coin and reward flags are stored as Base64 of their UTF-8 digits; `decoood` reverses this,
    /// and `load0` parses the result as an int.
    /// </summary>
    public string encoood(string input)
    {
        byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(input);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    public string decoood(string input)
    {
        byte[] base64EncodedBytes = System.Convert.FromBase64String(input);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    void load0()
    {
        // On first run the default is the encoding of "100", so the balance starts at 100.
        coins = int.Parse(decoood(PlayerPrefs.GetString("lxRvCl", encoood("100"))));
        coinsFk = PlayerPrefs.GetInt("lxRvClFk", coins - 10);
        lvl = PlayerPrefs.GetInt("yWhlv");
        lastfsl = PlayerPrefs.GetInt("qWhfs", lastfsl);
        sound = PlayerPrefs.GetInt("sound");
        tlCC = int.Parse(decoood(PlayerPrefs.GetString("FGLtl", encoood("0"))));
        insCC = int.Parse(decoood(PlayerPrefs.GetString("PVGLin", encoood("0"))));
        shwEmtz = PlayerPrefs.GetInt("strdlg");
        frmMp = PlayerPrefs.GetInt("GfGmp");
        // When no timestamp is saved, the current time is stored, so the first daily reward comes
        // 24 hours after first launch.
        if (PlayerPrefs.HasKey("BrThDy"))
        {
            day = System.Convert.ToInt64(PlayerPrefs.GetString("BrThDy", (System.DateTime.Now.Ticks /10000).ToString()));
        }
        else
        {
            day = (System.DateTime.Now.Ticks / 10000);
            PlayerPrefs.SetString("BrThDy", day.ToString());
        }
    }

    public void SaveCc(int addCoins,string itemName)
    {
        // Called by the billing listener after a consumed purchase; it adds the coins and counts
        // how many times `itemName` has been bought.
        coins += addCoins;
        PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
        PlayerPrefs.SetInt("lxRvClFk", coins - 10);
        int tempCrStCnt = PlayerPrefs.GetInt(itemName, 0);
        PlayerPrefs.SetInt(itemName, tempCrStCnt + 1);
    }

    public void enterShop()
    {
        PlaySound(alllaudio[0]);
        PlaySound(alllaudio[2]);
        state = 1;
        SS.SetActive(true);
    }

    public void hideShop()
    {
        PlaySound(alllaudio[0]);
        state = 0;
        SS.SetActive(false);
    }

    public void bItmOne()
    {
        PlaySound(alllaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        // The status dialog has no button; the billing listener replaces or hides it when a
        // callback arrives.
        BazaarIAB.purchaseProduct("Mrshd_1_pk");

    }
    public void bItmtwo()
    {
        PlaySound(alllaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarIAB.purchaseProduct("Mrshd_2_pk");

    }
    public void bItmthree()
    {
        PlaySound(alllaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarIAB.purchaseProduct("Mrshd_3_pk");

    }
    public void bItmfour()
    {
        PlaySound(alllaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarIAB.purchaseProduct("Mrshd_4_pk");

    }



    public void inV()
    {
        PlaySound(alllaudio[0]); 
        state = 2;
        // `state` 2 lets `hideDialog` re-enable the About panel and return to state 3 when the ad
        // becomes available.
        showDialog("برای دریافت جایزه  ،  ویدیو \n را تا انتها ببینید", false);

        Tapsell.initialize("YOUR_TAPSELL_APP_KEY");

        Debug.Log("Tapsell Version: " + Tapsell.getVersion());
        Tapsell.setDebugMode (true);
        Tapsell.setPermissionHandlerConfig (1);
        // Coins are added only when the video was both completed and rewarded; a skipped ad gives
        // nothing.
        Tapsell.setRewardListener(result => {
            Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if (result.completed && result.rewarded) {
                PlaySound(alllaudio[1]);
                coins += 20;
                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                showDialog(" +20 سکه اضافه شد\nدر صورتی که به سکه بیشتری\nاحتیاج دارید وارد فروشگاه شوید", true);
            }
        });



        loadV("YOUR_TAPSELL_ZONE_ID", false);
       
    }
    void loadV(string zone,bool cached)
    {
         // Callbacks in order: ad available (show it), no ad, error, no network, and expiring,
         // which clears `ad` and requests again for the same zone.
         TapsellSDK.Tapsell.requestAd(zone, cached, result => {
            Debug.Log("Action: onAdAvailable");
            hideDialog();
            ad = result;
            TapsellShowOptions showOptions = new TapsellShowOptions();
            showOptions.backDisabled = false;
            showOptions.immersiveMode = true;
            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
            showOptions.showDialog = true;
            Tapsell.showAd (ad, showOptions);
        
        },
        zoneId => {
            Debug.Log("No Ad Available");
            showDialog("در حال حاضر ویدیویی برای نمایش وجود\nندارد لطفا بعدا تلاش کنید ", true);
        },
        error => {
            Debug.Log(error.error);
            showDialog("خطا! اینترنت را چک کنید و\nدوباره امتحان کنید ...", true);
        },
        zoneId => {
            Debug.Log("No Network: " + zoneId);
            showDialog("لطفا اینترنت را چک کنید و\nدوباره امتحان کنید ...",true);
        },
            result => {
             Debug.Log("Expiring");
                ad = null;
                   loadV(result.zoneId,false);
        });
    }

    public void hideDialog()
    {
        Dialog.SetActive(false);
        // Shop or About interaction is restored according to which flow opened the dialog.
        if (state == 1)
        {
            SS.GetComponent<CanvasGroup>().interactable = true;


        }
        else if (state == 2)
        {
            About.GetComponent<CanvasGroup>().interactable = true;
            state = 3;
        }

    }

    public void showDialog(string expl,bool showBtn)
    {
        Dialog.SetActive(true);

        // Moving the dialog to last sibling draws it above the other panels.
        Dialog.transform.SetAsLastSibling();
        Dialog.GetComponentInChildren<Text>().text = Fa.faConvert(expl);
        // Child 1 is the dialog's button, shown only for messages the player must dismiss.
        Dialog.transform.GetChild(1).gameObject.SetActive(showBtn);
    }
    public void SetState(int statee)
    {
        state = statee;
    }

    public void TeleButton()
    {
        // Only one social flag is set at a time, so the next pause rewards the link that was
        // opened last.
        teleClicked = true;
        insClicked = false;
        //تبدیل مستقیم به کانال تلگرام

        Application.OpenURL("tg://join?invite=EXAMPLE_INVITE_CODE");

    }

    public void InsButton()
    {
        insClicked = true;
        teleClicked = false;

        Application.OpenURL("instagram://user?username=example_app");

    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Leaving the app after a social button grants 50 coins, once per link, because the flag
        // is saved as 1 and checked for 0.
        if (pauseStatus)
        {
            //true -> OnPause
            Debug.Log("Paused");
            if (teleClicked && tlCC == 0)
            {

                tlCC = 1;
                PlayerPrefs.SetString("FGLtl", encoood(tlCC.ToString()));
                
                coins += 50;
                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                PlayerPrefs.SetInt("lxRvClFk", coins - 10);

            }
            else if (insClicked && insCC == 0)
            {
                insCC = 1;
                PlayerPrefs.SetString("PVGLin", encoood(insCC.ToString()));
                coins += 50;
                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                PlayerPrefs.SetInt("lxRvClFk", coins - 10);


            }
        }
        else
        {
            //false -> OnResume
            Debug.Log("resumed");
            // Flags clear on resume, so returning without pressing a button again grants nothing
            // more.
            teleClicked = false;
            insClicked = false;
        }
    }

    /*-----------------آماده سازی سینما---------------*/



    public void ChangeScene(string sceneName)
    {

        StartCoroutine(LoadingSceneRealProgress(sceneName));

    }

    IEnumerator LoadingSceneRealProgress(string sceneName)
    {

		long strtLoad = System.DateTime.Now.Ticks / 10000;
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        sceneAO.allowSceneActivation = false; //مثل Start می مونه
        // The coroutine checks once per frame until the scene finishes activating.
        while (!sceneAO.isDone)
        { //True if the load has finished. مثل async می مونه

            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
            
			long differ = System.DateTime.Now.Ticks / 10000 - strtLoad;
				// Example: if loading reaches 0.9 after 300 ms, activation waits until more than
				// 1000 ms have passed since the load began.
				if (differ > doorDely) {

                sceneAO.allowSceneActivation = true;
				}
            }


            yield return null;
        } // قشنگ این متن همون async await سی شارپ بود

    }






}
