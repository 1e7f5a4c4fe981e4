// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): objects, transforms,
// components, MonoBehaviour messages, Invoke and coroutines, input, time, PlayerPrefs, Resources,
// the log, the sound device and sprites. Engine, at the end, is the host side: scene builders, the
// frame loop, clicks and the screen printed as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    /// <summary>
    /// Equality here is plain reference equality; in Unity, a destroyed Object compares equal to
    /// null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original)
        {
            // The copy's Awake waits for the next frame's pass here, while Unity runs it inside
            // Instantiate for an active object.
            return Engine.Clone(original);
        }

        /// <summary>
        /// The rotation is ignored here; Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original);
            copy.transform.position = position;
            return copy;
        }

        // Marked at once, removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            Engine.dying.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        /// <summary>
        /// A new object joins no scene here: only builder results and Instantiate copies become
        /// roots, unlike Unity, which adds a new GameObject to the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
        }

        internal bool alive
        {
            get { return !destroyed && (transform.parent == null || transform.parent.gameObject.alive); }
        }

        /// <summary>
        /// Only the flag changes: OnEnable and OnDisable are never sent, and a first activation
        /// gets Awake at the next frame rather than inside SetActive as in Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Awake waits for the next frame here; Unity calls it inside AddComponent when the object
        /// is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        internal bool alive { get { return !destroyed && gameObject.alive; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            // This is a shallow copy, so a list or array field ends up shared by the original and
            // the copy, where Unity's Instantiate gives the copy its own serialized values.
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The world position here is the sum of the local positions up the chain, ignoring
            // parent scale and rotation, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Keeps the world position.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent == null)
                Engine.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
            parent = newParent;
            // A null parent throws here, while Unity's SetParent(null) makes the object a root.
            newParent.children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// A method name that does not exist is skipped without a message here, while Unity logs an
        /// error.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }

    // The sound device: a sound is a printed line.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("(sound: " + clip.name + ")");
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only TextAssets read from a .txt file beside the program are returned; any other
            // type gives null here, unlike Unity.
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    // Kept in PlayerPrefs.txt in the working directory, one "key=value" a line.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                        foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                            values[pair[0]] = int.Parse(pair[1]);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the file at once, while Unity writes PlayerPrefs on Save or on
            // quit.
            File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held;
        internal static bool pressed;

        /// <summary>
        /// The button number is ignored, so every button reads the one simulated mouse, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return pressed; }
        public static bool GetMouseButton(int button) { return held; }

        // Host side: the mouse for the next frame; a new press counts as down in that frame only.
        public static void SetMouse(bool down, Vector3 position)
        {
            pressed = down && !held;
            held = down;
            mousePosition = position;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed here, while Unity's deltaTime varies from frame to frame.
        /// </summary>
        public const float deltaTime = 1f / 30;
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    // The engine's log goes to standard error, apart from the screen.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }
    }

    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
        }

        internal static float time;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> dying = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        internal static string sceneToLoad;
        static readonly Dictionary<string, Func<GameObject[]>> builders = new Dictionary<string, Func<GameObject[]>>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Register(string scene, Func<GameObject[]> builder)
        {
            builders[scene] = builder;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        public static void Frame()
        {
            if (sceneToLoad != null)
            {
                foreach (GameObject root in roots.Where(r => !r.kept).ToList())
                {
                    root.destroyed = true;
                    roots.Remove(root);
                }
                roots.AddRange(builders[sceneToLoad]());
                sceneToLoad = null;
            }

            foreach (MonoBehaviour b in Behaviours())
                if (b.alive && awoken.Add(b))
                    Call(b, "Awake");
            foreach (MonoBehaviour b in Behaviours())
                if (b.alive && awoken.Contains(b) && started.Add(b))
                    Call(b, "Start");
            foreach (MonoBehaviour b in Behaviours())
                if (b.alive)
                    Call(b, "Update");

            foreach (Timer t in timers.ToList())
            {
                // Coroutines keep running while their object is inactive here; in Unity,
                // deactivating the object stops them.
                if (!t.owner.alive)
                    timers.Remove(t);
                else if (t.due <= time + 0.0001f)
                {
                    timers.Remove(t);
                    if (t.method != null)
                        Call(t.owner, t.method);
                    else
                        Resume(t.owner, t.routine);
                }
            }
            foreach (Func<bool> step in tweens.ToList())
                if (!step())
                    tweens.Remove(step);

            foreach (Object obj in dying)
            {
                Component c = obj as Component;
                GameObject go = obj as GameObject;
                if (c != null)
                    c.gameObject.components.Remove(c);
                else if (go.transform.parent == null)
                    roots.Remove(go);
                else
                    go.transform.parent.children.Remove(go.transform);
            }
            dying.Clear();
            Input.pressed = false;
            time += Time.deltaTime;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                float delay = wait == null ? Time.deltaTime : wait.seconds;
                timers.Add(new Timer { owner = owner, routine = routine, due = time + delay });
            }
        }

        // Calls a method by name, as the engine sends its messages; a method that takes a
        // GameObject gets the sender.
        internal static void Call(MonoBehaviour target, string method, GameObject sender = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { sender } : null);
        }

        // The active, living objects of the scene in hierarchy order.
        static IEnumerable<GameObject> Shown(IEnumerable<GameObject> objects)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.activeSelf || go.destroyed)
                    continue;
                yield return go;
                foreach (GameObject child in Shown(go.transform.children.Select(t => t.gameObject)))
                    yield return child;
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Shown(roots).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        // A deep copy: components are copied field by field, and fields that point into the
        // original's tree are pointed at the copy's counterparts.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(c) as Object;
                        if (value != null && map.ContainsKey(value))
                            f.SetValue(c, map[value]);
                    }
            roots.Add(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            if (parent != null)
                copy.transform.SetParent(parent);
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = c.Copy();
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // Clicks the active, interactable Button or Toggle named so, or whose child Text shows the name.
        public static bool Click(string name)
        {
            foreach (GameObject go in Shown(roots))
            {
                Selectable s = go.GetComponent<Selectable>();
                if (s != null && s.interactable && (go.name == name || go.transform.children.Any(t =>
                    t.gameObject.activeSelf && t.GetComponent<Text>() != null && t.GetComponent<Text>().text == name)))
                {
                    s.Click();
                    return true;
                }
            }
            return false;
        }

        // Texts, buttons and toggles in hierarchy order, then the board: a sprite is the first
        // character of its name, one character per 0.5 world units, top row first.
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            Dictionary<Tuple<int, int>, char> board = new Dictionary<Tuple<int, int>, char>();
            foreach (GameObject go in Shown(roots))
                foreach (Component c in go.components)
                {
                    Text text = c as Text;
                    Toggle toggle = c as Toggle;
                    Button button = c as Button;
                    SpriteRenderer sprite = c as SpriteRenderer;
                    if (text != null && !string.IsNullOrEmpty(text.text))
                        screen.AppendLine(text.text);
                    else if (toggle != null)
                        screen.AppendLine((toggle.isOn ? "[x] " : "[ ] ") + go.name);
                    else if (button != null)
                        screen.AppendLine(button.interactable ? "[" + go.name + "]" : "(" + go.name + ")");
                    else if (sprite != null && sprite.sprite != null)
                    {
                        Vector3 p = c.transform.position;
                        board[Tuple.Create((int)Math.Round(p.x * 2), (int)Math.Round(p.y * 2))] = sprite.sprite.name[0];
                    }
                }
            if (board.Count > 0)
            {
                int left = board.Keys.Min(k => k.Item1), right = board.Keys.Max(k => k.Item1);
                for (int y = board.Keys.Max(k => k.Item2); y >= board.Keys.Min(k => k.Item2); y--)
                {
                    StringBuilder row = new StringBuilder();
                    for (int x = left; x <= right; x++)
                    {
                        char ch;
                        row.Append(board.TryGetValue(Tuple.Create(x, y), out ch) ? ch : ' ');
                    }
                    screen.AppendLine(row.ToString().TrimEnd());
                }
            }
            return screen.ToString();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Done at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
