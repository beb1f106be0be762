// A plain stand-in for the Unity engine, which can't run here: only the members that src/ calls,
// plus Host, the part Unity itself plays (scene, frame step, messages). No physics or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { public class Text : Component { public string text; } }

namespace UnityEngine
{
    public struct Quaternion { }
    public enum KeyCode { UpArrow }
    public record struct Vector2(float x, float y)
    {
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    }
    public record struct Vector3(float x, float y, float z);
    public class Transform { public Vector3 position; }

    public class Object
    {
        public string name;
        public static GameObject Instantiate(GameObject o, Vector3 p, Quaternion q)
        {
            var g = new GameObject(o.name + "(Clone)", o.tag);
            g.transform.position = p;
            foreach (var c in o.comps) g.Add(c.Clone(g));
            return g;
        }
        public static void Destroy(Object o) => Host.dead.Add(o as GameObject);
    }

    public class GameObject : Object
    {
        public string tag;
        public bool active = true;
        public Transform transform = new Transform();
        public List<Component> comps = new List<Component>();
        public GameObject(string name, string tag = "Untagged", bool prefab = false)
        {
            this.name = name; this.tag = tag;
            if (!prefab) Host.scene.Add(this);
        }
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });
        internal Component Add(Component c)
        {
            comps.Add(c);
            if (active && Host.scene.Contains(this)) Host.Call(c, "OnEnable");
            return c;
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        /// <summary>
        /// OnEnable or OnDisable goes to every component on each call, even when the state does not
        /// change, whereas Unity sends them only on a real change.
        /// </summary>
        public void SetActive(bool a)
        {
            active = a;
            foreach (var c in comps) Host.Call(c, a ? "OnEnable" : "OnDisable");
        }
        public static GameObject Find(string n) => Host.scene.Find(g => g.active && g.name == n);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string t) => Host.scene.Find(g => g.active && g.tag == t);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone(GameObject g) { var c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
    }
    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator e) => Host.Resume(this, e);
    }
    public class Collider2D : Component { }
    public class Collision2D { public GameObject gameObject; }
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 f) { velocity.x += f.x * Host.fixedStep; velocity.y += f.y * Host.fixedStep; }
    }
    public class Camera : Component
    {
        public float fieldOfView;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }
    public class WaitForSeconds { public float s; public WaitForSeconds(float s) { this.s = s; } }
    /// <summary>
    /// Unity's Mathf.Lerp clamps t to 0..1, but this one extrapolates when t is outside that range.
    /// </summary>
    public static class Mathf { public static float Lerp(float a, float b, float t) => a + (b - a) * t; }
    public static class Debug { public static void Log(object m) => Console.WriteLine(m); }

    public static class Input
    {
        public static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        /// <summary>
        /// Returns the stored value unsmoothed and 0 for an unknown axis, whereas Unity smooths
        /// keyboard axes and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string n) => axes.GetValueOrDefault(n);
    }
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, whereas Unity's PlayerPrefs persist between
        /// sessions.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string k) => ints.GetValueOrDefault(k);
        public static void SetInt(string k, int v) => ints[k] = v;
    }
    public static class Application
    {
        public static string loadedLevelName, next;
        public static void LoadLevel(string n) => next = n;
    }

    // OnLoad builds the scene that a load names.
    public static class Host
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static List<GameObject> dead = new List<GameObject>();
        static List<(MonoBehaviour b, IEnumerator e, float t)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        public static float time, fixedStep = 0.02f;
        public static Action<string> OnLoad;

        public static void Call(object o, string m, params object[] a) =>
            o.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, a);
        // Hands a collision, or a trigger where m names one, to the behaviours of both objects.
        public static void Touch(GameObject a, GameObject b, string m = "OnCollisionEnter2D")
        {
            foreach (var (x, y) in new[] { (a, b), (b, a) })
                foreach (var c in x.comps.OfType<MonoBehaviour>().ToList())
                    Call(c, m, m.Contains("Trigger") ? y.GetComponent<Collider2D>() : new Collision2D { gameObject = y });
        }
        internal static void Resume(MonoBehaviour b, IEnumerator e)
        {
            if (e.MoveNext()) coroutines.Add((b, e, time + ((e.Current as WaitForSeconds)?.s ?? 0)));
        }
        static void Kill(GameObject g)
        {
            if (!scene.Remove(g)) return;
            coroutines.RemoveAll(c => c.b.gameObject == g);
            if (g.active) foreach (var c in g.comps) Call(c, "OnDisable");
        }
        public static void Load(string n)
        {
            scene.ToList().ForEach(Kill);
            dead.Clear();
            Application.loadedLevelName = n; Application.next = null;
            OnLoad?.Invoke(n);
        }
        public static void Frame()
        {
            time += 0.1f;
            var live = scene.Where(g => g.active).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) Call(b, "Update");
            var due = coroutines.Where(c => c.t <= time).ToList();
            coroutines.RemoveAll(c => c.t <= time);
            due.ForEach(c => Resume(c.b, c.e));
            dead.ForEach(Kill); dead.Clear();
            Input.down.Clear();
            if (Application.next != null) Load(Application.next);
        }
    }
}
