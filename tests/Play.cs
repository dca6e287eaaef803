/*
 * Shared driver for the scene tests. Start wipes PlayerPrefs and the Application, purchase and
 * video fakes, writes the coin balance and the given keys, then has Host load a scene. The other
 * members find live objects by name, read their text, send Host commands, and turn object
 * positions into tap and drag commands. Tests run one at a time, as the assembly attribute sets,
 * because all this state is static.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using BazaarPlugin;
using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's scenes for a test as a player does, from a clean saved state.
static class Play
{
    /// <summary>
    /// Saved values must be int or string: ints go to SetInt, and anything else is cast to string,
    /// which throws for any other type.
    /// </summary>
    public static void Start(string scene, int coins = 100, bool ui = false, params (string key, object value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = null;
        Application.streamingAssetsPath = null;
        Application.openedURLs.Clear();
        Application.quitRequested = false;
        BazaarIAB.letPurchasesThrough(false);
        Tapsell.setTestAnswer(null);
        // Coins are stored as Base64 of their decimal text, so 100 becomes "MTAw". Coins reverses
        // this.
        PlayerPrefs.SetString("lxRvCl", Convert.ToBase64String(Encoding.UTF8.GetBytes("" + coins)));
        foreach ((string key, object value) in saved)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Host.Start(ui, scene);
    }

    // a season's board, past the first help steps
    public static void Board(int level, int coins = 100, bool ui = false, int season = 0, int help = 9, params (string key, object value)[] more)
    {
        // The more keys are written first, so on a clash the Board values overwrite them. A help
        // value of 9 by default skips the help steps.
        Start("Scene1", coins, ui, more.Concat(new (string, object)[] { ("qWhfs", season), ("qWhbeffs", season), ("yWhlv", level), ("yWhbefl", level), ("GYOhpNm", help) }).ToArray());
        // With UI input the board is opened by pressing inBrd with the level. Without it, the
        // level's map button is tapped.
        if (ui) Do("press inBrd " + level);
        else TapLevel(level);
    }

    public static string Do(string command) => Host.Do(command);

    /// <summary>
    /// Searches every transform under the roots and keeps only objects active in the hierarchy.
    /// Returns the first with that name, or null.
    /// </summary>
    public static GameObject Find(string name) =>
        Host.All(EngineLoop.Roots.Select(g => g.transform)).Select(t => t.gameObject).FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    public static string Text(string name)
    {
        GameObject g = Find(name);
        // Tries a UI Text first and then a TextMesh, giving null if the object has neither.
        return g.FindComponent<Text>()?.text ?? g.FindComponent<TextMesh>()?.text;
    }

    /// <summary>
    /// Unlike Find, applies no active filter. First throws if no object carries a T.
    /// </summary>
    public static T Script<T>() where T : Component =>
        Host.All(EngineLoop.Roots.Select(g => g.transform)).Select(t => t.gameObject.FindComponent<T>()).First(c => c != null);

    /// <summary>
    /// Reads a public or non-public instance field. A wrong name makes GetField return null, and
    /// the call then throws.
    /// </summary>
    public static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    public static int Coins => int.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("lxRvCl"))));

    public static string Fa(string s) => System.Collections.Fa.faConvert(s);

    /// <summary>
    /// Invariant culture keeps the decimal point as '.' in commands, whatever the machine's
    /// culture.
    /// </summary>
    static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y);

    // the map's flag has flown to this level button
    public static bool FlagOn(Transform button)
    {
        Vector3 flag = Find("FlgLv").transform.position;
        // The flag counts as on the button when it is within 0.1 units on both axes.
        return Math.Abs(flag.x - button.position.x) < 0.1 && Math.Abs(flag.y - button.position.y) < 0.1;
    }

    public static void TapLevel(int i) => Do("tap " + At(Find("BtnHolder").transform.GetChild(i).position));

    // a drag over the wheel's letters that spells the word
    public static void Spell(string word)
    {
        // Each matched tile is removed from the list, so a repeated letter takes a different tile.
        // A word needing more tiles than the wheel has makes First throw.
        List<Transform> letters = Enumerable.Range(0, Find("WrdCircle").transform.childCount).Select(Find("WrdCircle").transform.GetChild).ToList();
        List<string> points = new List<string>();
        foreach (char c in word)
        {
            Transform letter = letters.First(l => l.GetChild(0).gameObject.FindComponent<TextMesh>().text == "" + c);
            letters.Remove(letter);
            points.Add(At(letter.position));
        }
        // The drag passes through the tile centres in spelling order, as x y pairs.
        Do("drag " + string.Join(" ", points));
    }

    // what answer box i of word k shows
    public static string Box(int k, int i) =>
        (Find(k + "ans" + i) ?? Find(k + "CrssAns" + i)).GetComponentInChildren<TextMesh>().text;

    public static string Shown(int k, int length) => string.Concat(Enumerable.Range(0, length).Select(i => Box(k, i)));
}
