// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): objects and
// components, the frame loop, time, screen, stored preferences and the few media types that the
// game's scripts use. Nothing is drawn and no input is read; the host (example/) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;
        }

        /// <summary>
        /// The active objects, or the components on active objects, of the given type.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        // Every object of the loaded scene and those kept through loads, in creation order.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. No OnDisable or OnEnable is called, unlike Unity, which calls
            // them when an object is deactivated or activated.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value)
        {
            // Calls each MonoBehaviour here that has a public or private method of that name
            // taking one argument, and is silent when none has one. Unity by default logs an error
            // when no receiver is found.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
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
        public Transform parent;
        public Vector3 localPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeatRate;
        }

        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { target = this, method = methodName, due = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        /// <summary>
        /// Runs the routine up to its first yield; each yield waits for the end of the frame, as
        /// WaitForEndOfFrame does.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(routine);
        }

        /// <summary>
        /// Calls a method of the script by name, private ones too, when it has one.
        /// </summary>
        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Runs the invokes that are due on scaled time; a repeating one comes back after its rate.
        internal static void RunInvokes()
        {
            foreach (var invoke in invokes.ToList())
            {
                if (!invokes.Contains(invoke) || invoke.due > Time.time)
                    continue;
                if (invoke.repeatRate > 0)
                    invoke.due += invoke.repeatRate;
                else
                    invokes.Remove(invoke);
                invoke.target.Call(invoke.method);
            }
        }

        internal static void RunCoroutines()
        {
            foreach (var routine in coroutines.ToList())
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
        }

        internal static void DropInvokes()
        {
            invokes.RemoveAll(i => !GameObject.all.Contains(i.target.gameObject));
        }
    }

    /// <summary>
    /// Stand-in only: the host's hold on the frame loop and on the scenes it builds.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        // Whether the frame is drawn and its end reached, when the screen may be read.
        internal static bool drawn;

        /// <summary>
        /// Runs one frame of the given real seconds: Awake for new behaviours, Start for those not
        /// started, Update, the invokes that are due, the coroutines at the frame's end, then a
        /// scene load asked for. Answers whether a scene was loaded.
        /// </summary>
        public static bool Frame(float seconds = 1f / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            // Awake runs in the first frame after an object is made, not at creation as in Unity,
            // so anything set on a script between AddComponent and this frame is already in place
            // at Awake.
            foreach (var behaviour in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (var behaviour in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
                behaviour.Call("Update");
            MonoBehaviour.RunInvokes();
            drawn = true;
            MonoBehaviour.RunCoroutines();
            drawn = false;

            if (SceneManager.pending == null)
                return false;
            Drop(GameObject.all.Where(o => !o.keptOnLoad).ToList());
            SceneManager.active.name = SceneManager.pending;
            SceneManager.pending = null;
            Action build;
            if (sceneBuilders.TryGetValue(SceneManager.active.name, out build))
                build();
            return true;
        }

        /// <summary>
        /// A fresh start: no objects, no scene, time and the stand-ins' state as at launch.
        /// </summary>
        public static void Reset()
        {
            Drop(GameObject.all.ToList());
            SceneManager.active.name = SceneManager.pending = null;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Application.version = "1.0";
            Social.Reset();
            Advertisements.Advertisement.hasVideo = true;
            AppLovin.ready = false;
            LocalNotification.notifications.Clear();
        }

        private static void Drop(List<GameObject> dropped)
        {
            // Dropped behaviours get only OnDisable; Unity also calls OnDestroy, which this stub
            // never calls.
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.awoken && b.enabled && dropped.Contains(b.gameObject)))
                behaviour.Call("OnDisable");
            GameObject.all.RemoveAll(dropped.Contains);
            MonoBehaviour.DropInvokes();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer,
        tvOS
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform;
        /// <summary>
        /// This is a fixed 1.0. In Unity, Application.version is read-only and comes from the
        /// player settings.
        /// </summary>
        public static string version = "1.0";
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "player-data");

        public static void OpenURL(string url)
        {
            // Only logs, where Unity opens the URL in the system's browser or the app for it.
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Max is never returned here, since NextDouble stays below 1; Unity's float Range
            // includes max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    /// <summary>
    /// Kept as lines of key and value in a file under persistentDataPath, read again whenever that
    /// path changes.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string file;

        private static Dictionary<string, string> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        private static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key)
        {
            string value;
            int result;
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : 0;
        }

        public static float GetFloat(string key)
        {
            string value;
            float result;
            return Values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear
        {
            get { return new Color(0f, 0f, 0f, 0f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// Nothing plays or moves here: sounds and animations only take their calls.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }

    public class Camera : Behaviour
    {
        private float? fixedAspect;
        public float orthographicSize = 5f;

        /// <summary>
        /// The screen's shape unless set.
        /// </summary>
        public float aspect
        {
            get { return fixedAspect ?? (float)Screen.width / Screen.height; }
            set { fixedAspect = value; }
        }

        public static Camera main
        {
            // Any enabled camera on an active object counts here, whereas Unity's Camera.main
            // takes only a camera tagged MainCamera.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); }
        }
    }

    public class Texture2D : Object
    {
        private readonly int width;
        private readonly int height;
        private readonly byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>
        /// Nothing renders here, so the screen that is read is blank and the pixels stay as they are.
        /// As in Unity, the screen is only read at the end of a drawn frame.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (!Engine.drawn)
                Debug.Log("Error: ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// No Java runs here: each call is written to the log, and an object it answers is a handle
    /// named after the member.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Log<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Log<T>(fieldName);
        }

        private T Log<T>(string member, params object[] args)
        {
            Log(member, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
        }

        private void Log(string member, object[] args)
        {
            Debug.Log("Android: " + className + "." + member + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// A load takes place at the end of the frame that asks for it (see Engine.Frame).
    /// </summary>
    public static class SceneManager
    {
        internal static string pending;
        internal static Scene active;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
