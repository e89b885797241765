// Stand-in for the Unity engine: the members of UnityEngine, UnityEngine.Events, UnityEngine.UI and
// UnityEngine.SceneManagement that the game's scripts call, and Engine, the host's side of Unity's frame loop
// (Awake, Start, Update, coroutines, game time, key presses, UnitySendMessage). It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Unity's part: runs the frames; Debug's lines start with the game time. Each frame adds DeltaTime times Time.timeScale to Time.time.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts a fixed 1/64 second of game time, unlike Unity, where the length of a
        /// frame varies.
        /// </summary>
        public const float DeltaTime = 1f / 64;
        public static string LoadedScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<string[]> messages = new List<string[]>();
        static int frame;
        static KeyCode? nextKey;
        internal static KeyCode? key;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float since;
        }

        /// <summary>Drops every object and message and sets the clock back, as a new launch of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                Destroy(go);
            routines.Clear();
            messages.Clear();
            LoadedScene = null;
            nextKey = null;
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void PressKey(KeyCode k)
        {
            nextKey = k;
        }

        /// <summary>UnitySendMessage: calls method(message) on the named active GameObject on the next frame.</summary>
        public static void SendMessage(string gameObjectName, string method, string message)
        {
            messages.Add(new[] { gameObjectName, method, message });
        }

        /// <summary>Steps as many frames as the given seconds hold at full time scale.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / DeltaTime); n > 0; n--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.time += DeltaTime * Time.timeScale;
            key = nextKey;
            nextKey = null;
            string[][] due = messages.ToArray();
            messages.Clear();
            foreach (string[] m in due)
            {
                GameObject target = objects.FirstOrDefault(go => go.activeInHierarchy && go.name == m[0]);
                if (target != null)
                    foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
                        Call(b, m[1], m[2]);
            }
            MonoBehaviour[] live = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b) && b.started)
                    Call(b, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && Ready(r))
                    Resume(r);
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Ready(Routine r)
        {
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            WWW www = r.body.Current as WWW;
            if (wait != null)
                return Time.time - r.since >= wait.seconds;
            return www == null || www.isDone;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            r.frame = frame;
            r.since = Time.time;
            routines.Add(r);
        }

        /// <summary>Calls a lifecycle or message method found by name, private ones and those of a base class too;
        /// an exception is logged, as Unity does, and the frame goes on.</summary>
        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m == null)
                    continue;
                try
                {
                    IEnumerator routine = m.Invoke(b, args) as IEnumerator;
                    if (routine != null)
                        StartCoroutine(b, routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        /// <summary>Awake for each behaviour on the object and below it that is now active and not yet awake.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for a destroyed or missing object.</summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>
        /// The target is cast to GameObject, so passing a component throws InvalidCastException in
        /// this stub, unlike Unity, which keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>()
                .FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public Transform transform { get; private set; }

        /// <summary>Pass typeof(RectTransform) to give the object a RectTransform, as a UI object has.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Any type passed other than RectTransform is ignored in this stub, unlike Unity,
            // which adds a component of each listed type.
            transform = (Transform)Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Add(typeof(T));
            Engine.Wake(this);
            return c;
        }

        Component Add(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal bool Kept()
        {
            return kept || (transform.parent != null && transform.parent.gameObject.Kept());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = p;
            if (p != null)
                p.children.Add(this);
        }

        /// <summary>The child by name; "a/b" walks down the path. Null when there is none.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No Awake is called on the new instance in this stub, unlike Unity, which calls Awake
            // on a ScriptableObject when it is created.
            return Activator.CreateInstance<T>();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Time.time.ToString("0.00 ") + message);
        }

        public static void LogError(object message)
        {
            Log("Error: " + message);
        }
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Q
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode k)
        {
            return Engine.key == k;
        }
    }

    /// <summary>Kept in a file beside the program, so the next launch reads what this one saved.</summary>
    public static class PlayerPrefs
    {
        public static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            // Each SetInt writes the whole file at once, unlike Unity, which writes PlayerPrefs to
            // disk on quit or on PlayerPrefs.Save.
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Text assets read from the Resources folder beside the program, as &lt;path&gt;.txt.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public static class Application
    {
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/'); }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>An HTTP GET; text is empty when the download failed.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> download;

        public WWW(string url)
        {
            download = client.GetStringAsync(url).ContinueWith(t => t.IsCompletedSuccessfully ? t.Result : "");
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string text
        {
            get { return download.Result; }
        }

        public void Dispose()
        {
            download.Dispose();
        }
    }

    /// <summary>Calls the static methods of the C# class whose full name is the Java class name; a missing class or
    /// method throws, as on a device without it.</summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (m == null)
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Makes sceneName the loaded scene and drops the objects not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName)
        {
            // The objects not kept are destroyed during this call, unlike Unity, where the scene
            // load completes on the next frame.
            Engine.LoadedScene = sceneName;
            Debug.Log("Scene " + sceneName + " loaded");
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.Kept())
                    Engine.Destroy(go);
            }
        }
    }
}
