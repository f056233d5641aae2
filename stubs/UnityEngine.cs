// Stand-in for the Unity engine, the host that runs these scripts; it is not rebuilt here. It holds
// only the members that src/ calls, a plain scene of GameObjects, and the player loop that the
// example drives: Awake at load, Start before the first Update, then Update and coroutines each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class GameObject
    {
        public string name;
        public string tag;
        public readonly GameObject parent;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        public static GameObject Find(string name) =>
            PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag no object carries gives null in this stub; Unity throws when the tag is not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public static implicit operator bool(GameObject o) => o is not null;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Coroutines here belong to no object, so deactivating the object does not stop them,
        /// unlike Unity, which stops an object's coroutines when it is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(new PlayerLoop.Routine { body = routine });
    }

    public class RectTransform : Component
    {
        public Vector2 localScale = new Vector2(1, 1);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => key == PlayerLoop.pressed;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Every frame lasts a fixed 1/60 s before scaling, unlike Unity, where deltaTime is the
        /// measured frame time.
        /// </summary>
        public static float deltaTime => PlayerLoop.FrameTime * timeScale;
    }

    public static class Screen
    {
        /// <summary>
        /// Only prints the request, unlike Unity, which changes the resolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) =>
            Console.WriteLine($"Screen: {width}x{height}" + (fullscreen ? ", full screen" : ""));
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application quits");
            PlayerLoop.Ended = true;
        }

        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the process, unlike Unity, which saves them on
        /// the device.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The engine's part: loads a scene, then runs it frame by frame at a fixed frame time, so that
    /// runs repeat exactly. A run ends, and its objects go, after the frame in which the game quits or
    /// another scene loads.
    /// </summary>
    public static class PlayerLoop
    {
        public const float FrameTime = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static KeyCode pressed;
        static int frame;
        static float time;

        public static bool Ended { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects;

        internal class Routine { public IEnumerator body; public int frame; public float time; }

        /// <summary>The game starts with this scene: build makes its objects, then each behaviour wakes.</summary>
        public static void Load(Action build)
        {
            objects.Clear();
            routines.Clear();
            Ended = false;
            Advertisements.Advertisement.isInitialized = false;
            Advertisements.Advertisement.notLoaded = null;
            Advertisements.Advertisement.viewerResult = Advertisements.ShowResult.Finished;
            build();
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Awake");
        }

        public static void Frame(KeyCode key = KeyCode.None)
        {
            frame++;
            time += Time.deltaTime;
            pressed = key;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started) continue;
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            foreach (MonoBehaviour behaviour in Behaviours())
                Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (frame >= routine.frame && time >= routine.time) Resume(routine);
            pressed = KeyCode.None;
            if (Ended) objects.Clear();
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.frame = frame + 1;
            routine.time = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy) behaviours.AddRange(o.components.OfType<MonoBehaviour>());
            return behaviours;
        }

        static object Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
