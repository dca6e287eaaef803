// Stand-in for the Unity engine's modules that the scripts call (scenes, input, physics hits, player prefs,
// application, web requests, time, resources, and the renderers, audio and animation as plain records of what
// they were told).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Starts at 60 here, while Unity's default is -1, which means the platform's own frame
        /// rate.
        /// </summary>
        public static int targetFrameRate = 60;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;
        static string persistent;

        // a new empty folder for each run unless the host sets one
        public static string persistentDataPath
        {
            get => persistent ??= Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "morshed-" + Guid.NewGuid().ToString("N"))).FullName;
            set => persistent = value;
        }
        static string streaming;

        // the build's folder unless one is set (on Android, an address inside the app's package)
        public static string streamingAssetsPath
        {
            get => streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            set => streaming = value;
        }
        /// <summary>
        /// Nothing opens here: the address is only added to the list, where Unity would hand it to
        /// the system browser or app.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
        /// <summary>
        /// The program keeps running here and only the flag is set, while a Unity player would shut
        /// down.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are gone when the process ends, while Unity writes
        /// them to the device's storage.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public enum KeyCode { Escape = 27, Mouse0 = 323 }

    // what the host sets for the coming frames
    public static class Input
    {
        static bool held;
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 can read as held here. Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && held;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static void SetPointer(bool isDown, Vector3 position) { held = isDown; mousePosition = position; }
        public static void PressKey(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    // a screen point is the same world point
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    // the hit area that the host puts on what a touch may hit
    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) =>
            EngineLoop.HitsAt(origin).Select(g => new RaycastHit2D { transform = g.transform }).ToArray();
    }

    public static class Resources
    {
        // missing art: a blank placeholder of that name
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
        /// <summary>
        /// The volume argument is ignored here.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volume) => lastPlayed = clip;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) => lastTrigger = name;
        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// The length is always 0 here, while Unity gives the length of the state that is playing.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.bools = new Dictionary<string, bool>(bools);
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth;
        public Color startColor, endColor;
        public bool useWorldSpace = true;
        public int positionCount
        {
            get => points.Length;
            set => Array.Resize(ref points, value);
        }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        internal override Component Copy()
        {
            LineRenderer l = (LineRenderer)base.Copy();
            l.points = (Vector3[])points.Clone();
            return l;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class AsyncOperation
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Reads 0.9 from the start until the load is done, while Unity's progress climbs from 0 as
        /// the scene loads.
        /// </summary>
        public float progress => isDone ? 1f : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static AsyncOperation pending;
        public static string activeScene { get; private set; } = "";

        // the host registers how each scene is built; a name nobody registered gives an empty scene
        public static void Register(string name, Action build) => builders[name] = build;

        public static void LoadScene(string sceneName) => pending = new AsyncOperation(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation(sceneName);

        internal static void EndFrame()
        {
            if (pending == null || !pending.allowSceneActivation) return;
            AsyncOperation op = pending;
            pending = null;
            EngineLoop.Clear();
            activeScene = op.scene;
            if (builders.TryGetValue(op.scene, out Action build)) build();
            op.isDone = true;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data;
    }

    // a request for a file the game ships inside the app's package (jar:file://PACKAGE!/ENTRY, as Android's
    // streaming assets are read), answered at once
    public class UnityWebRequest
    {
        string url;
        public bool isDone;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };

        public void SendWebRequest()
        {
            string[] package = url.Replace("jar:file://", "").Split("!/");
            using ZipArchive zip = ZipFile.OpenRead(package[0]);
            using MemoryStream entry = new MemoryStream();
            zip.GetEntry(package[1]).Open().CopyTo(entry);
            downloadHandler.data = entry.ToArray();
            isDone = true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();
            public void Invoke() => listeners.ToList().ForEach(a => a());
        }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) =>
            resultAppendList.AddRange(EngineLoop.HitsAt(eventData.position).Select(g => new RaycastResult { gameObject = g }));
    }
}
