// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, components): not Unity, only what the scripts call.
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
        [NonSerialized] internal bool destroyed;

        // Unity's null rule: a destroyed object compares equal to null.
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o) is not null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = source.CloneTree(map, null);
            foreach (var pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, typeof(Component), map);
            copy.name = source.name + "(Clone)";
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != stop; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string or Delegate: return value;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list:
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        listCopy.Add(Copy(item, map));
                    return listCopy;
            }
            if (value.GetType().IsValueType)
                return value;
            var copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, typeof(object), map);
            return copy;
        }

        /// <summary>Ends the object at once; OnDisable runs on its enabled components.</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction to the end of the current frame and calls OnDestroy on
            // behaviours that were active. Here the object compares equal to null as soon as this
            // returns, and only OnDisable runs.
            if (obj is Component component)
            {
                component.destroyed = true;
                component.Sync();
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            go.transform.SetParent(null);
            foreach (var child in go.Tree())
                child.destroyed = child.gameObject.destroyed = true;
            foreach (var child in go.Tree())
                child.Sync();
            GameObject.all.RemoveAll(g => g.destroyed);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            all.Add(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>Awake and OnEnable run at once on an active object, else when it is activated.</summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            component.Sync();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var component in Tree())
                component.Sync();
        }

        /// <summary>This object's components and those of its children, depth first.</summary>
        internal List<Component> Tree() => components.Concat(transform.children.SelectMany(t => t.gameObject.Tree())).ToList();

        internal GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf && parent != null };
            copy.transform.SetParent(parent);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components.Where(c => c is not Transform))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        bool awake;
        internal bool on;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>Runs Awake, OnEnable or OnDisable as the component's state now asks.</summary>
        internal void Sync()
        {
            if (!destroyed && !awake && gameObject.activeInHierarchy)
            {
                awake = true;
                Call("Awake");
            }
            bool want = awake && !destroyed && gameObject.activeInHierarchy && (this is not Behaviour b || b.enabled);
            if (want == on)
                return;
            on = want;
            Call(want ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls a parameterless method by name, as Unity calls its messages.</summary>
        internal void Call(string method)
        {
            for (var t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    // A message declared as IEnumerator, such as a coroutine Start, has its
                    // enumerator made and dropped here, so its body never runs. Unity starts such
                    // a message as a coroutine.
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Sync(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Invocation { public string method; public float time, rate; }
        [NonSerialized] internal List<Invocation> invokes = new List<Invocation>();
        [NonSerialized] internal List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Invocation { method = methodName, time = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => invokes.Clear();

        /// <summary>Runs the routine up to its first yield; each `yield return null` resumes it on the next frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Every yielded value waits exactly one frame here. Unity honours yield instructions,
            // such as waiting for seconds or for another coroutine.
            if (routine.MoveNext())
                routines.Add((routine, Time.frameCount));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity, which calls both on a newly created
        /// ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
