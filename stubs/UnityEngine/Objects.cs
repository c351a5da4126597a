// Stand-in for the Unity engine (plain, not Unity's code): objects, components, scripts and the
// frame loop that the host runs, doing the work that src/ and the example ask of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>Clones the object with its children; references inside the copied tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            foreach (var go in GameObject.all.Where(g => g.transform.IsChildOf(original.transform)).ToList())
            {
                // The clone keeps the original's name, where Unity appends (Clone), and its
                // scripts get Awake at the start of the next Step rather than during Instantiate
                // as in Unity.
                var copy = (GameObject)go.MemberwiseClone();
                copy.components = go.components.Select(c => (Component)(map[c] = c.MemberwiseClone())).ToList();
                GameObject.all.Add((GameObject)(map[go] = copy));
            }
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var to)) f.SetValue(c, to);
            var clone = (GameObject)map[original];
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity calls Awake on a script added to an active object inside AddComponent; here Awake
        /// and Start both wait for Engine.Begin, at load or at the next Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag no object is defined with also gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Assigning parent keeps localPosition, so the world position moves with the new parent;
        /// Unity's parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public bool IsChildOf(Transform t) => this == t || parent != null && parent.IsChildOf(t);
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        public void Invoke(string methodName, float time) => Engine.timers.Add((Time.time + time, this, () => Send(methodName)));
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    /// <summary>The host's side: runs one frame, and loads a scene through the builders given to SceneManager.</summary>
    public static class Engine
    {
        internal static List<(float due, MonoBehaviour owner, Action act)> timers = new();
        internal static List<(GameObject obj, float due)> doomed = new();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();

        static bool Due(float due) => due <= Time.time + 0.0001f;

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, () => Resume(owner, routine)));
        }

        static void Send(string message, params object[] args)
        {
            foreach (var s in Object.FindObjectsOfType<MonoBehaviour>())
                if (s.enabled) s.Send(message, args);
        }

        public static void Load(string scene)
        {
            GameObject.all.Clear();
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            SceneManager.loaded = scene;
            SceneManager.builders[scene]();
            Begin();
        }

        /// <summary>Awake, then Start, for the scripts that are newly active.</summary>
        static void Begin()
        {
            var fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.awoken).ToList();
            fresh.ForEach(s => { s.awoken = true; s.Send("Awake"); });
            foreach (var s in fresh.Where(s => s.enabled)) s.Send("Start");
        }

        public static void Step()
        {
            Begin();
            Send("FixedUpdate");
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
                rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
            var colliders = Object.FindObjectsOfType<CircleCollider2D>();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.transform.position - b.transform.position).magnitude > a.radius + b.radius
                        || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            touching = now;
            void Touch(CircleCollider2D self, CircleCollider2D other)
            {
                foreach (var s in self.gameObject.components.OfType<MonoBehaviour>())
                    if (s.enabled) s.Send("OnCollisionEnter2D", new Collision2D { collider = other });
            }

            Send("Update");
            foreach (var t in timers.Where(t => Due(t.due)).ToList())
            {
                timers.Remove(t);
                t.act();
            }

            Time.frame++;
            Input.keysDown.Clear();
            foreach (var d in doomed.Where(d => Due(d.due)).ToList())
            {
                doomed.Remove(d);
                GameObject.all.RemoveAll(g => g.transform.IsChildOf(d.obj.transform));
            }
            timers.RemoveAll(t => !GameObject.all.Contains(t.owner.gameObject));
            var pending = SceneManager.pending;
            SceneManager.pending = null;
            if (pending != null) Load(pending);
        }
    }
}
