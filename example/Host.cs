// The host: Unity loads the scripts from their scenes, which are not written, so this program builds the
// Menu and Scene1 scenes with what their scripts' fields need, drives the stand-in's frame loop from typed
// commands, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host builds each scene from code through builders registered with SceneManager. It then turns
/// every typed command into pointer, key, pause or method-call input followed by a set number of
/// engine frames, and answers with the printed screen.
/// </summary>
public static class Host
{
    /// <summary>
    /// This counts the entries of Application.openedURLs already printed, so that Screen prints
    /// each address once. Start sets it after loading, so addresses opened before the first screen
    /// are never printed.
    /// </summary>
    static int urlsShown;

    public static void Main(string[] args)
    {
        System.IO.TextWriter screen = Console.Out;
        // The real standard output is kept in screen and only screens go to it. Anything else
        // written through Console, such as error lines, goes to the error stream.
        Console.SetOut(Console.Error);
        // The --ui-raycast flag makes Scene1 use GraphicRaycasterScript on the Canvas instead of
        // InputWord on the GameManager.
        screen.Write(Start(args.Contains("--ui-raycast")));
        string command;
        // The loop ends when a script asks to quit or when input runs out. Blank lines run no
        // frames and print nothing.
        while (!Application.quitRequested && (command = Console.ReadLine()) != null)
        {
            if (command.Trim() != "") screen.Write(Do(command));
        }
        screen.Flush();
    }

    // registers the two scenes, loads the menu (or the scene named) and runs its first frames
    public static string Start(bool uiRaycast, string scene = "Menu")
    {
        SceneManager.Register("Menu", BuildMenu);
        // The lambda captures uiRaycast, so every later build of Scene1 uses the same input
        // script.
        SceneManager.Register("Scene1", () => BuildGame(uiRaycast));
        SceneManager.LoadScene(scene);
        urlsShown = Application.openedURLs.Count;
        // Start and the first Update both run in the first frame. The second frame lets coroutines
        // that yielded in Start resume, since a coroutine only steps on a later frame than the one
        // where it last yielded. It also delivers messages queued with EngineLoop.NextFrame.
        EngineLoop.Frame();
        EngineLoop.Frame();
        return Screen();
    }

    public static string Do(string command)
    {
        // Commands are space-separated words, and repeated spaces count as one. Numbers are parsed
        // with the invariant culture, so "1.5" works in any locale. A missing or non-numeric word
        // throws from F.
        string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "tap":
                Vector3 p = new Vector3(F(1), F(2));
                // A tap first clicks a button: of the objects hit at p, the first one that carries
                // a Button has its onClick invoked. After that, the pointer is down at p for one
                // frame and up for the next, whether or not a button was hit.
                Physics2D.RaycastAll(p, p, 0).Select(h => h.transform.gameObject.FindComponent<Button>()).FirstOrDefault(b => b != null)?.onClick.Invoke();
                Input.SetPointer(true, p);
                EngineLoop.Frame();
                Input.SetPointer(false, p);
                EngineLoop.Frame();
                break;
            case "drag":
                // The words after "drag" are taken as x y pairs, and an odd last word is ignored.
                // Each point is held for three frames. For example, "drag 0 0 1 1" gives 6 frames
                // held, then 2 frames after release.
                for (int i = 1; i + 1 < w.Length; i += 2)
                {
                    Input.SetPointer(true, new Vector3(F(i), F(i + 1)));
                    for (int f = 0; f < 3; f++) EngineLoop.Frame();
                }
                // The release happens where the pointer last was, which is the final pair given.
                Input.SetPointer(false, Input.mousePosition);
                EngineLoop.Frame();
                EngineLoop.Frame();
                break;
            case "press":
                // "press Name arg" calls Name on the first script that declares it; arg is
                // optional.
                Press(w[1], w.Length > 2 ? w[2] : null);
                EngineLoop.Frame();
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the word must match a KeyCode name
                // exactly, such as Escape. An unknown name throws.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                EngineLoop.Frame();
                break;
            case "pause":
            case "resume":
                // OnApplicationPause goes to every enabled behaviour on an active object, with
                // true for "pause" and false for "resume".
                EngineLoop.SendPause(w[0] == "pause");
                EngineLoop.Frame();
                break;
            case "wait":
                // The wait is counted in game time, which advances by a fixed step each frame (see
                // EngineLoop.Frame).
                EngineLoop.Run(F(1));
                break;
            default:
                // An unknown command runs no frame, but the screen is still printed.
                Console.Error.WriteLine("unknown command: " + command);
                break;
        }
        return Screen();
    }

    // what a UI button does: calls that public method of the scene's scripts
    static void Press(string method, string arg)
    {
        foreach (MonoBehaviour script in All(EngineLoop.Roots.Select(g => g.transform)).SelectMany(t => t.gameObject.FindComponents<MonoBehaviour>()))
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            // Every parameter gets the same single word. A GameObject parameter gets the object of
            // that name, which GameObject.Find makes if none is active. Any other parameter gets
            // the word converted to its type; for example, "press Foo 3" passes 3 to an int
            // parameter. Without a word, arg is null, which Convert.ChangeType cannot turn into a
            // value type.
            object[] args = m.GetParameters().Select(pi => pi.ParameterType == typeof(GameObject)
                ? (object)GameObject.Find(arg) : Convert.ChangeType(arg, pi.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(script, args);
            return;
        }
        Console.Error.WriteLine("no script has " + method);
    }

    // every object under these, depth first
    public static IEnumerable<Transform> All(IEnumerable<Transform> level) =>
        level.SelectMany(t => new[] { t }.Concat(All(Enumerable.Range(0, t.childCount).Select(t.GetChild))));

    // the scene's name, every active object with its place and what it shows, the addresses opened
    public static string Screen()
    {
        // The first line of the screen is the active scene, then the tree of objects, then newly
        // opened addresses, then a blank line that ends the screen.
        StringBuilder sb = new StringBuilder(SceneManager.activeScene + "\n");
        void Print(Transform t, int depth)
        {
            // An inactive object is left out together with its whole subtree, even where a child
            // is active itself.
            if (!t.gameObject.activeSelf) return;
            GameObject g = t.gameObject;
            // The ?? only falls through on a missing Text, not on empty text. The IsNullOrEmpty
            // checks below also let an empty Text or TextMesh fall through, first to a sprite name
            // and then to line points.
            string shown = g.FindComponent<Text>()?.text ?? g.FindComponent<TextMesh>()?.text;
            if (string.IsNullOrEmpty(shown))
                shown = (g.FindComponent<SpriteRenderer>()?.sprite ?? g.FindComponent<Image>()?.sprite)?.name;
            LineRenderer line = g.FindComponent<LineRenderer>();
            if (string.IsNullOrEmpty(shown) && line != null)
                shown = string.Join(";", Enumerable.Range(0, line.positionCount).Select(i => Place(line.GetPosition(i))));
            sb.Append(new string(' ', depth * 2)).Append(g.name).Append(' ').Append(Place(t.position));
            // Newlines are escaped so each object stays on one line of the screen.
            if (!string.IsNullOrEmpty(shown)) sb.Append(' ').Append(shown.Replace("\n", "\\n"));
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
        }
        foreach (GameObject g in EngineLoop.Roots) Print(g.transform, 0);
        // This prints only the addresses opened since the last screen and moves urlsShown past
        // them.
        for (; urlsShown < Application.openedURLs.Count; urlsShown++) sb.Append("open ").Append(Application.openedURLs[urlsShown]).Append('\n');
        return sb.Append('\n').ToString();
    }

    /// <summary>
    /// Coordinates are rounded to two places and printed without trailing zeros. Adding 0f turns a
    /// rounded -0 into 0, so -0.001 prints as "0", while 2.50 prints as "2.5".
    /// </summary>
    static string Place(Vector3 p) =>
        string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##}", Math.Round(p.x, 2) + 0f, Math.Round(p.y, 2) + 0f);

    /// <summary>
    /// The new object starts as a scene root and is then parented without keeping its world
    /// position. Because of that, x and y are set after parenting and are relative to the parent.
    /// An object made inactive here sends no OnEnable when components are added to it later.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The object is returned rather than the component, which is why callers use FindComponent to
    /// get the Text.
    /// </summary>
    static GameObject Shows<T>(GameObject g, string text) where T : Component
    {
        T c = g.AddComponent<T>();
        if (c is Text t) t.text = text;
        if (c is TextMesh m) m.text = text;
        return g;
    }

    // a private [SerializeField] field, set as Unity's loader sets it
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(script, value);

    /// <summary>
    /// This gives n clips named clip0 to clip(n-1); for example, Clips(3) gives clip0, clip1,
    /// clip2.
    /// </summary>
    static List<AudioClip> Clips(int n) => Enumerable.Range(0, n).Select(i => new AudioClip { name = "clip" + i }).ToList();

    static GameObject Dialog(GameObject canvas)
    {
        // The dialog starts hidden, with its text and a button 1.5 below its centre.
        GameObject dialog = Obj("Dialog", canvas, 0, 0, false);
        Shows<Text>(Obj("DialogText", dialog), "");
        Obj("DialogBtn", dialog, 0, -1.5f).AddComponent<Button>();
        return dialog;
    }

    static void BuildMenu()
    {
        GameObject backGr = Obj("BackGr");
        backGr.AddComponent<AudioSource>();
        // Nine children sit at indices 0 to 8. Index 4 is Badge, 5 is BadgeDialog and 8 is Door,
        // and these three start inactive. The others are Back0 to Back3, Back6 and Back7, and they
        // start active.
        for (int i = 0; i < 9; i++) Obj(i == 4 ? "Badge" : i == 5 ? "BadgeDialog" : i == 8 ? "Door" : "Back" + i, backGr, 0, 0, i != 4 && i != 5 && i != 8);
        GameObject canvas = Obj("Canvas");
        Text textlvl = Shows<Text>(Obj("TextLvl", canvas, 0, 2), "").FindComponent<Text>();
        GameObject shop = Obj("Shop", canvas, 0, 0, false);
        shop.AddComponent<CanvasGroup>();
        GameObject about = Obj("About", canvas, 0, 0, false);
        about.AddComponent<CanvasGroup>();
        Shows<Text>(Obj("TeleTxt", about, -1, -2), "+50");
        Shows<Text>(Obj("InsTxt", about, 1, -2), "+50");
        GameObject manager = Obj("MenuManager");
        manager.AddComponent<AudioSource>();
        // OnEnable runs here, before any field below is set. Start runs only in the first frame,
        // after the whole scene is built.
        MenuButtonScript menu = manager.AddComponent<MenuButtonScript>();
        Set(menu, "textlvl", textlvl);
        menu.alllaudio = Clips(3);
        menu.SS = shop;
        menu.Dialog = Dialog(canvas);
        menu.ExitDialog = Obj("ExitDialog", canvas, 0, 0, false);
        menu.About = about;
        menu.DyDlg = Obj("DyDlg", canvas, 0, 0, false);
        ListenerScpt listener = manager.AddComponent<ListenerScpt>();
        listener.page = 1;
        Set(listener, "gmmngr", manager);
    }

    static void BuildGame(bool uiRaycast)
    {
        GameObject canvas = Obj("Canvas");
        Shows<Text>(Obj("datC", canvas, 2.8f, 6), "");
        Shows<Text>(Obj("LvlTxt", canvas, 0, 6), "");
        Shows<Text>(Obj("TextError", canvas, 0, 1), "");
        GameObject dialog = Dialog(canvas);
        GameObject shop = Obj("Shop", canvas, 0, 0, false);
        shop.AddComponent<CanvasGroup>();
        GameObject dialogCrt = Obj("DialogCrt", canvas, 0, 0, false);
        Obj("CrtBtn", dialogCrt).AddComponent<Button>();
        Obj("Door", canvas, 0, 0, false);
        GameObject win = Obj("WinPanel", canvas, 0, 0, false);
        Obj("NewSeason", canvas, 0, 0, false);
        GameObject endAd = Obj("EndAd", win);
        // The banner starts hidden. Its 1.2 radius is the hit area for taps once it is shown.
        GameObject banner = Obj("Banner", endAd, 0, 2.5f, false);
        banner.AddComponent<Button>();
        banner.AddComponent<CircleCollider2D>().radius = 1.2f;
        Obj("FslBanner", endAd, 0, -0.5f);
        GameObject baseUi = Obj("BaseUi", canvas);
        Obj("OnOff", baseUi, 2, 5).AddComponent<Image>();
        Obj("SettingPanel", baseUi, 2, 4).AddComponent<Animator>();
        GameObject exitDialog = Obj("ExitDialog", canvas, 0, 0, false);
        GameObject reminder = Obj("Reminder", canvas);

        GameObject gm = Obj("Gm", null, 0, 0, false);
        Obj("GmButtons", gm).AddComponent<CanvasGroup>();
        Text wrdText = Shows<Text>(Obj("WrdText", gm, 0, -1.2f), "").FindComponent<Text>();
        Shows<TextMesh>(Obj("MkhTxt", gm, -2.8f, -6), "");
        Obj("CrtBar", gm, -2.8f, -6.2f).AddComponent<SpriteRenderer>();
        Shows<TextMesh>(Obj("StrtTxtLV", gm, 0, 5.9f), "");

        GameObject brdGrp = Obj("BrdGrp", null, 0, 0, false);
        Obj("Board", brdGrp);
        Obj("FoundEffect", brdGrp, 0, 0, false);
        Obj("AnsBack", brdGrp, 0, 2.5f).AddComponent<SpriteRenderer>();
        Obj("WrcBk", brdGrp, 0, -3.6f);
        Obj("Effect", brdGrp).AddComponent<ParticleSystem>();
        Obj("Crt", brdGrp, -2.8f, -6);
        GameObject hlp = Obj("HlpPanel", brdGrp, 0, 0, false);
        GameObject hlpBox = Obj("HlpBox", hlp);
        Shows<TextMesh>(Obj("HlpText", hlpBox), "");
        Obj("HlpBgImg", hlpBox).AddComponent<SpriteRenderer>();
        Obj("HlpBtn", hlpBox, 0, -1);
        Obj("Hand", hlp);
        Obj("HlpArrow", hlp);
        Obj("WrdCircle", brdGrp, 0, -3.6f);
        Obj("Ansbkgg", brdGrp, 0, 5);

        GameObject mp = Obj("Mp");
        GameObject mpLv = Obj("MpLv", mp);
        GameObject flag = Obj("FlgLv", mpLv);
        flag.AddComponent<ParticleSystem>();
        Obj("FslUp", mp, 2.8f, -6);

        // AsPrefab takes the object out of the scene before components are added. Those components
        // therefore get no OnEnable, Start or Update, and the prefab is not printed. Copies made
        // with Instantiate carry its tag and components.
        GameObject line = Obj("Line").AsPrefab();
        line.AddComponent<LineRenderer>();
        GameObject lvBtn = Obj("LvBtn").AsPrefab();
        lvBtn.tag = "lvlBt";
        lvBtn.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "lvbtn" };
        // A radius of 0.5 is the hit area for taps and drags on each level button copy; letters
        // use the same radius.
        lvBtn.AddComponent<CircleCollider2D>().radius = 0.5f;
        Shows<TextMesh>(Obj("Num", lvBtn), "");
        Obj("Chest", lvBtn, 0, 0, false).AddComponent<SpriteRenderer>();
        GameObject letter = Obj("Letter").AsPrefab();
        letter.tag = "word";
        letter.AddComponent<SpriteRenderer>();
        letter.AddComponent<Animator>();
        letter.AddComponent<CircleCollider2D>().radius = 0.5f;
        Shows<TextMesh>(Obj("Harf", letter), "");
        GameObject ansBox = Obj("AnsBox", null, 0, 0, false).AsPrefab();
        ansBox.AddComponent<SpriteRenderer>();
        ansBox.AddComponent<WordScript>();
        ansBox.AddComponent<Animator>();
        Shows<TextMesh>(Obj("Txt", ansBox), "");

        GameObject manager = Obj("GameManager");
        manager.AddComponent<AudioSource>();
        GameManagerScript game = manager.AddComponent<GameManagerScript>();
        game.allaudio = Clips(15);
        Set(game, "wrdText", wrdText);
        game.FlgLv = flag.transform;
        game.line = line.FindComponent<LineRenderer>();
        game.LvbtnObj = lvBtn;
        Set(game, "PrefabCubeW", letter);
        Set(game, "PrefabAns", ansBox);
        Set(game, "Ss", shop);
        Set(game, "Dialog", dialog);
        game.DialogCrt = dialogCrt;
        game.ExitDialog = exitDialog;
        game.EndAd = endAd;
        game.Reminder = reminder;
        Set(game, "Gm", gm);
        Set(game, "BrdGrp", brdGrp);
        Set(game, "Mp", mp);
        // Each sprite is named after its field, so the screen shows which field's sprite an object
        // shows.
        foreach (string sprite in new[] { "item1Sprite", "item2Sprite", "AnsBoxH", "AnsBoxS" })
            Set(game, sprite, new Sprite { name = sprite });
        // Both input scripts take the same two fields: the game manager script and the line.
        MonoBehaviour input = uiRaycast ? canvas.AddComponent<GraphicRaycasterScript>() : (MonoBehaviour)manager.AddComponent<InputWord>();
        Set(input, "gmmaneder", game);
        Set(input, "line", line.FindComponent<LineRenderer>());
        ListenerScpt listener = manager.AddComponent<ListenerScpt>();
        Set(listener, "gmmngr", manager);
    }
}
