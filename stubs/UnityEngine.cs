// Stand-in for the game engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the members that
// src/ and example/ call, kept in memory. No rendering, physics, sound or input: the host (example/ or a
// test) builds each scene, runs frames with Engine.Frame and delivers physics events with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's player loop: one frame per call, and the scene swap that LoadLevel asks for.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        static List<(double due, IEnumerator routine)> routines = new List<(double, IEnumerator)>();
        internal static double time;
        internal static int activeScene, pendingScene = -1;
        /// <summary>Builds the scene of the given build index once it is loaded.</summary>
        public static Action<int> SceneLoaded;

        /// <summary>Advances one frame of step seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            // Awake waits for the next Frame and skips disabled scripts. Unity calls it as soon as
            // a script is added to an active object, even when the script is disabled. Here a new
            // script's Awake and Start both run in that one frame.
            foreach (var b in Live().Where(b => !b.awake)) { b.awake = true; Call(b, "Awake"); }
            foreach (var b in Live().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame whatever the step, whereas Unity's fixed
            // timestep may run it zero or several times in a frame.
            foreach (var b in Live()) if (b.started) Call(b, "FixedUpdate");
            foreach (var b in Live()) if (b.started) Call(b, "Update");
            for (var i = invokes.FindIndex(x => x.due <= time); i >= 0; i = invokes.FindIndex(x => x.due <= time))
            {
                var due = invokes[i];
                invokes.RemoveAt(i);
                Call(due.target, due.method);
            }
            // A routine started during this frame's Update that yields null or an elapsed wait is
            // resumed later in this same frame; Unity resumes it in a following frame.
            foreach (var r in routines.Where(r => r.due <= time).ToList()) { routines.Remove(r); Step(r.routine); }
            if (pendingScene < 0) return;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            SceneLoaded?.Invoke(activeScene);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.gameObject.activeSelf).ToList();
        }

        internal static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay) { invokes.Add((time + delay, target, method)); }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), routine));
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object, as the engine delivers physics events.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method no script has is ignored, and inactive objects still receive the call.
            // Unity's SendMessage sends nothing to an inactive object and by default logs an error
            // when no script receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.active && o.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag); }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public static implicit operator bool(Component c) { return c != null; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
        public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        internal Vector3 normalized { get { return this * (1f / magnitude); } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var half = angle * Math.PI / 360;
            var u = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(u.x, u.y, u.z, (float)Math.Cos(half));
        }

        /// <summary>The rotation whose forward (z) axis is forward and whose up is as near the world's up as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
            var u = Vector3.Cross(f, r);
            float t = r.x + u.y + f.z;
            if (t > 0) { var s = (float)Math.Sqrt(t + 1) * 2; return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4); }
            if (r.x > u.y && r.x > f.z) { var s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2; return new Quaternion(s / 4, (r.y + u.x) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
            if (u.y > f.z) { var s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2; return new Quaternion((r.y + u.x) / s, s / 4, (u.z + f.y) / s, (f.x - r.z) / s); }
            var s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s2, (u.z + f.y) / s2, s2 / 4, (r.y - u.x) / s2);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        /// <summary>Set by Play; the host clears it to hear the next one.</summary>
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Material
    {
        public string name;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats = new Material[0];
        /// <summary>Hands out a copy; a change shows only when the whole array is set back.</summary>
        public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    /// <summary>Saved settings, in memory for one run; DeleteAll is a fresh install.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        /// <summary>The last page asked for, and whether the game asked to quit.</summary>
        public static string openedURL;
        public static bool quit;
        public static void LoadLevel(int index) { Engine.pendingScene = index; }
        public static void OpenURL(string url) { openedURL = url; }
        public static void Quit() { quit = true; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>A Java object on the device: it keeps each call made on it, with its arguments.</summary>
    public class AndroidJavaObject
    {
        static Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject>();
        public string className;
        public List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string method, params object[] args) { calls.Add((method, args)); }

        /// <summary>The Intent's setters hand back the Intent itself.</summary>
        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return (T)(object)this;
        }

        /// <summary>A static field: a string constant reads as its name; an object field is the same object each time.</summary>
        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(string)) return (T)(object)field;
            if (!statics.TryGetValue(className + "." + field, out var o)) statics[className + "." + field] = o = new AndroidJavaObject(className + "." + field);
            return (T)(object)o;
        }

        /// <summary>A static method's result: a new object that keeps the call that made it.</summary>
        public T CallStatic<T>(string method, params object[] args)
        {
            var o = new AndroidJavaObject(className + "." + method);
            o.Call(method, args);
            return (T)(object)o;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public float fillAmount;
    }
}
