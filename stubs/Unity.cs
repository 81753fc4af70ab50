// Stand-in for the Unity engine: not Unity, only the members that src/ calls, plus Engine, through
// which the example host builds scenes and steps frames. Messages (Awake, OnEnable, Start, Update,
// FixedUpdate, OnDisable) are found by name; Invoke and coroutines run on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only a null reference converts to false here. Unity's operator also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public Transform transform;
        internal GameObject parent;
        internal List<GameObject> children = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.building || was == activeInHierarchy) return;
            if (value) Activate(); else Deactivate();
        }

        internal void Activate()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Wake();
            foreach (var c in children.Where(c => c.activeSelf)) c.Activate();
        }

        internal void Deactivate()
        {
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.awake && b.enabled)) b.Send("OnDisable");
            foreach (var c in children.Where(c => c.activeSelf)) c.Deactivate();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t) { components.Remove(transform); transform = t; }
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !Engine.building) b.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also accepts a slash-separated path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;
    }

    public class RectTransform : Transform { }

    public class Rigidbody : Component { public bool freezeRotation; }

    /// <summary>
    /// Here enabled is a plain field, so changing it sends no OnEnable or OnDisable. Unity sends
    /// those messages when enabled changes.
    /// </summary>
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal void Wake()
        {
            if (!awake) { awake = true; Send("Awake"); }
            if (enabled) Send("OnEnable");
        }

        MethodInfo Method(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal void Send(string message) => Method(message)?.Invoke(this, null);

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Engine.Run(this, null, After(methodName, time));

        IEnumerator After(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        /// <summary>
        /// A coroutine started here keeps stepping after its GameObject is deactivated, unlike
        /// Unity, which stops it then.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.Run(this, methodName, (IEnumerator)Method(methodName).Invoke(this, null));

        public void StopCoroutine(string methodName)
        {
            foreach (var r in Engine.routines.Where(r => r.owner == this && r.name == methodName)) r.stopped = true;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake, loop, isPlaying;
        public AudioClip clip;
        public float volume, spatialBlend;

        /// <summary>
        /// Here isPlaying stays true once set. In Unity it turns false when a non-looping clip
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays " + clip?.name);
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode pressed;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == pressed;
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Application
    {
        /// <summary>
        /// Only prints a line, unlike a Unity player build, where Quit closes the application.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory for this process only, unlike Unity, which keeps them across
        /// runs.
        /// </summary>
        public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360, s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => $"({x:F3}, {y:F3}, {z:F3}, {w:F3})";
    }

    /// <summary>What the host does in Unity's place: scenes, frames and the timers of Invoke and coroutines.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator steps; public float due; public bool stopped; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static bool building;
        /// <summary>Builds the objects of the scene that has just become active.</summary>
        public static Action<string> buildScene;

        internal static void Run(MonoBehaviour owner, string name, IEnumerator steps)
        {
            var r = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) r.stopped = true;
            else r.due = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Send(string message, Func<MonoBehaviour, bool> when)
        {
            foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray())
                if (b.gameObject.activeInHierarchy && b.enabled && b.awake && when(b)) b.Send(message);
        }

        /// <summary>One frame of seconds, with key pressed during it; a scene load asked for in it takes effect at its end.</summary>
        public static void Frame(float seconds, KeyCode key = KeyCode.None)
        {
            Input.pressed = key;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Send("Start", b => !b.started && (b.started = true));
            Send("FixedUpdate", b => b.started);
            Send("Update", b => b.started);
            foreach (var r in routines.ToArray()) if (!r.stopped && r.due <= Time.time) Step(r);
            routines.RemoveAll(r => r.stopped);
            Input.pressed = KeyCode.None;
            if (SceneManagement.SceneManager.next is string scene)
            {
                SceneManagement.SceneManager.next = null;
                foreach (var o in ActiveRoots()) o.Deactivate();
                objects.Clear();
                routines.Clear();
                SceneManagement.SceneManager.active = scene;
                building = true;
                buildScene(scene);
                building = false;
                foreach (var o in ActiveRoots()) o.Activate();
            }
        }

        static GameObject[] ActiveRoots() => objects.Where(o => o.parent == null && o.activeSelf).ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    /// <summary>The alpha stands for the canvas renderer's, which CrossFadeAlpha tweens on scaled time.</summary>
    public class Image : MonoBehaviour
    {
        public float alpha = 1;
        float from, to, start, duration;

        /// <summary>
        /// The ignoreTimeScale argument is ignored, so the fade always follows scaled Time.time. In
        /// Unity, passing true makes the fade use unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            from = this.alpha;
            to = alpha;
            start = Time.time;
            this.duration = duration;
            if (duration <= 0) this.alpha = alpha;
        }

        void Update()
        {
            if (duration > 0) alpha = from + (to - from) * Math.Clamp((Time.time - start) / duration, 0, 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        internal static string active, next;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
