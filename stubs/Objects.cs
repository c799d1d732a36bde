// A stand-in for the Unity engine, not the real one: objects, components, transforms and the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            // Clones' scripts are marked not awake, so their OnEnable and Start wait for the next
            // StartNew. Unity runs Awake and OnEnable during Instantiate.
            GameObject copy = original.Copy(map, null);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.ContainsKey(o))
                        {
                            f.SetValue(c, map[o]);
                        }
                        else if (v is Object[] a && a.Any(e => e != null && map.ContainsKey(e)))
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++)
                            {
                                if (b[i] != null && map.ContainsKey(b[i])) b[i] = map[b[i]];
                            }
                            f.SetValue(c, b);
                        }
                    }
                }
            }
            return copy;
        }

        internal Object CloneFields()
        {
            return (Object)MemberwiseClone();
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            Engine.pending.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj)
        {
            obj.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, before any parenting.
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only scripts already awake get OnEnable, whether enabled or not, and switching off
            // calls nothing. Unity calls OnEnable only on enabled scripts, and calls OnDisable on
            // deactivation.
            if (!was && activeInHierarchy)
            {
                foreach (MonoBehaviour b in Engine.Scripts(this).Where(b => b.awake))
                {
                    b.Call("OnEnable", null);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently, whereas Unity's default reports a
            // missing receiver as an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Call(methodName, value);
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(name) { tag = tag, active = active };
            go.components.Clear();
            map[this] = go;
            foreach (Component c in components)
            {
                var k = (Component)c.CloneFields();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.started = b.awake = false;
                go.components.Add(k);
                map[c] = k;
            }
            go.transform = (Transform)map[transform];
            go.transform.children = new List<Transform>();
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map, go.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awake;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void Call(string method, object value)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The world position and rotation stay as they were.
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    // UI lives in screen pixels: the world position of a RectTransform is its point on the screen.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }

    // What the host drives: one call of Frame is one frame of the game.
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> pending = new List<GameObject>();

        internal static IEnumerable<MonoBehaviour> Scripts(GameObject root)
        {
            return root.components.OfType<MonoBehaviour>().Concat(root.transform.children.SelectMany(c => Scripts(c.gameObject)));
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        // Starts the scripts that run and have not started; each frame begins with it, and so do contacts.
        public static void StartNew()
        {
            foreach (MonoBehaviour b in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.started && Runs(b)).ToList())
            {
                b.started = true;
                // No Awake is ever called, whereas Unity calls Awake before OnEnable.
                if (!b.awake)
                {
                    b.awake = true;
                    b.Call("OnEnable", null);
                }
                b.Call("Start", null);
            }
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            StartNew();
            var live = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b)) b.Call("Update", null);
            }
            // FixedUpdate runs once a frame, after Update, with the frame's deltaTime. Unity runs
            // it in fixedDeltaTime steps, any number per frame, before Update.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in live)
                {
                    if (Runs(b)) b.Call("FixedUpdate", null);
                }
                foreach (GameObject g in all.Where(g => g.activeInHierarchy))
                {
                    Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                    // Bodies just move by their velocity, with no gravity, drag or collisions. A
                    // Unity Rigidbody2D or Rigidbody falls under gravity by default.
                    if (body != null) g.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                    Rigidbody body3 = g.GetComponent<Rigidbody>();
                    if (body3 != null) g.transform.position += body3.velocity * Time.deltaTime;
                }
            }
            foreach (GameObject g in pending.ToList())
            {
                Remove(g);
            }
            pending.Clear();
        }

        internal static void Remove(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            g.transform.parent?.children.Remove(g.transform);
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            all.Remove(g);
            // Removal calls neither OnDisable nor OnDestroy, both of which Unity calls.
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }
    }
}
