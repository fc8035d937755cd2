// Stand-in for the Unity engine (UnityEngine), not the engine itself: the members that src/ calls,
// plus the host's part that the start and the tests use to play a scene (GameObject's constructor,
// AddComponent, SendMessage, Engine.Frame). Written from src/'s callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The first component of type T on an active object, enabled or not.
        public static T FindObjectOfType<T>() where T : class
            => Engine.Objects.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<MonoBehaviour> Scripts => components.OfType<MonoBehaviour>().ToList();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Active objects only.
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.name == name);

        // Calls the method by name on every script of the object, private ones too.
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in Scripts)
                script.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // Runs the method after the delay in scaled time, so it waits while timeScale is 0.
        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Engine.time + time));
        public static void print(object message) => Debug.Log(message);

        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
    }

    // The host's frame loop over the objects of the loaded scene.
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time, frameTime;

        // One frame: Awake, then Start, then scaled time moves on and due Invokes run, then Update.
        public static void Frame(float seconds)
        {
            frameTime = seconds;
            MonoBehaviour script;
            while ((script = Scripts().FirstOrDefault(s => !s.awake)) != null)
            {
                script.awake = true;
                script.Call("Awake");
            }
            while ((script = Scripts().FirstOrDefault(s => s.enabled && !s.started)) != null)
            {
                script.started = true;
                script.Call("Start");
            }
            time += Time.deltaTime;
            foreach (var due in Invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                Invokes.Remove(due);
                due.script.Call(due.method);
            }
            foreach (var update in Scripts().Where(s => s.enabled))
                update.Call("Update");
        }

        static List<MonoBehaviour> Scripts() => Objects.Where(g => g.activeSelf).SelectMany(g => g.Scripts).ToList();
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.GetValueOrDefault(key) is int value ? value : defaultValue;
        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        // Scene names in build order: a name gets the next index the first time it is loaded.
        static readonly List<string> scenes = new List<string>();

        public static string loadedLevelName { get; private set; }
        public static int loadedLevel => scenes.IndexOf(loadedLevelName);
        public static void LoadLevel(int index) => LoadLevel(scenes[index]);

        // Ends the loaded scene, its objects and pending Invokes; the start builds the new one.
        public static void LoadLevel(string name)
        {
            if (!scenes.Contains(name))
                scenes.Add(name);
            Engine.Objects.Clear();
            Engine.Invokes.Clear();
            loadedLevelName = name;
        }
    }

    public static class Debug
    {
        // host: every line logged, for the tests to read.
        public static readonly List<string> Lines = new List<string>();

        public static void Log(object message)
        {
            Lines.Add(message + "");
            Console.WriteLine(message);
        }

        public static void LogError(object message) => Log("Error: " + message);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Collider : Component { }

    public class Collision { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        // host: the force added so far.
        public Vector3 force;
        public void AddForce(Vector3 force) => this.force += force;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, aspect = 16f / 9, nearClipPlane = 0.3f;

        // The active camera tagged "MainCamera".
        public static Camera main
            => Engine.Objects.Where(g => g.activeSelf && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
