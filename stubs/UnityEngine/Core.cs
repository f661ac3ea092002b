// Stand-in for the Unity engine's object model: GameObject, Component, Transform, MonoBehaviour,
// coroutines and the frame loop, with the small entry (Engine) through which the host runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal Object CloneMembers() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            foreach (Object made in map.Values)
            {
                Engine.Remap(made, map);
            }
            copy.NotifyActive(false, copy.activeInHierarchy);
            return (T)map[original];
        }

        /// <summary>
        /// Destroy only queues the object, and RunFrame removes it at the end of the frame without
        /// calling OnDisable or OnDestroy. A destroyed object also still compares unequal to null
        /// in this stub, unlike Unity, which calls both and makes destroyed objects equal null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !Engine.doomed.Contains(obj))
            {
                Engine.doomed.Add(obj);
            }
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, unlike Unity, where a plain
            // GameObject has a Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(transform);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            NotifyActive(before, activeInHierarchy);
        }

        internal void NotifyActive(bool before, bool after)
        {
            if (before == after)
            {
                return;
            }
            foreach (Behaviour b in Engine.Subtree(this).SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (b.enabled && (b.gameObject == this || b.gameObject.activeSelf && Engine.ActiveBetween(b.gameObject, this)))
                {
                    Engine.Message(b, after ? "OnEnable" : "OnDisable");
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour && activeInHierarchy)
            {
                // Only OnEnable is sent; Awake is never called in this stub, unlike Unity, which
                // calls Awake before OnEnable when a component is added.
                Engine.Message(c, "OnEnable");
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, new[] { value });
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.CloneMembers();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m)
                {
                    m.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else
            {
                Engine.roots.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.NotifyActive(before, gameObject.activeInHierarchy);
        }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain, with no rotation or
            // scale, unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value && gameObject != null && gameObject.activeInHierarchy)
                {
                    isEnabled = value;
                    Engine.Message(this, value ? "OnEnable" : "OnDisable");
                }
                isEnabled = value;
            }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingOn;
        internal float waitStart;
        internal int frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, new object[0]));
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, new[] { value }));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.Where(c => c.routine == routine).ToList().ForEach(c => c.done = true);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }
    }

    /// <summary>The host's entry: runs frames, and finds what the scene holds.</summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        static int frame;
        public static Action<string> LogSink;

        public static IEnumerable<GameObject> Roots { get { return roots.Select(t => t.gameObject).ToList(); } }

        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Application.RegisterLogCallback(null);
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            TouchScreenKeyboard.visible = false;
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(t => Subtree(t.gameObject));
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject g in Subtree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static bool ActiveBetween(GameObject from, GameObject top)
        {
            for (Transform t = from.transform; t != top.transform; t = t.parent)
            {
                if (!t.gameObject.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }

        public static MethodInfo FindMethod(Type type, string name, int arguments)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls a method (private or static too) of the object, or of the class when target is a Type.</summary>
        public static object Invoke(object target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target as Type ?? target.GetType(), name, args.Length);
            if (m == null)
            {
                throw new MissingMethodException(target.GetType().Name, name);
            }
            try
            {
                return m.Invoke(m.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls a message such as Start or Update if the script has it; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Message(Component c, string name)
        {
            if (c is MonoBehaviour m && FindMethod(c.GetType(), name, 0) != null)
            {
                try
                {
                    if (Invoke(m, name, new object[0]) is IEnumerator routine)
                    {
                        m.StartCoroutine(routine);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Send(GameObject target, string name, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (FindMethod(m.GetType(), name, args.Length) != null)
                {
                    received = true;
                    if (Invoke(m, name, args) is IEnumerator routine)
                    {
                        m.StartCoroutine(routine);
                    }
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (c.done || !c.routine.MoveNext())
                {
                    c.done = true;
                }
                else
                {
                    c.waitingOn = c.routine.Current;
                    c.waitStart = Time.time;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
            }
            if (c.done)
            {
                coroutines.Remove(c);
                // As in the engine, a coroutine that waits on this one goes on at once.
                foreach (Coroutine waiter in coroutines.Where(w => w.waitingOn == c).ToList())
                {
                    Step(waiter);
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitingOn is WaitForSeconds w)
            {
                return Time.time - c.waitStart >= w.seconds - 0.0001f;
            }
            if (c.waitingOn is WWW www)
            {
                return www.isDone;
            }
            if (c.waitingOn is Coroutine inner)
            {
                return inner.done;
            }
            return c.frame < frame;
        }

        static List<MonoBehaviour> Running()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
        }

        /// <summary>Runs one frame of the given length: Start, Update, coroutines, OnGUI, then what was destroyed goes.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour m in Running())
            {
                if (!m.started && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    Message(m, "Start");
                }
            }
            foreach (MonoBehaviour m in Running())
            {
                if (m.started)
                {
                    Message(m, "Update");
                }
            }
            // Coroutines go on even after their object is deactivated, unlike Unity, which stops a
            // script's coroutines when its object becomes inactive.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Ready(c))
                {
                    Step(c);
                }
            }
            GUILayout.Shown.Clear();
            foreach (MonoBehaviour m in Running())
            {
                Message(m, "OnGUI");
            }
            Input.pressed = false;
            foreach (Object o in doomed.ToList())
            {
                GameObject g = o as GameObject;
                if (g != null)
                {
                    g.transform.SetParent(null, false);
                    roots.Remove(g.transform);
                    foreach (Component c in Subtree(g).SelectMany(x => x.components))
                    {
                        coroutines.Where(x => x.owner == c).ToList().ForEach(x => x.done = true);
                    }
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    coroutines.Where(x => x.owner == c).ToList().ForEach(x => x.done = true);
                }
            }
            doomed.Clear();
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Runs frames until no coroutine waits any more (for a download, a timer or a frame).</summary>
        public static void RunUntilIdle(float frameLength)
        {
            RunFrame(frameLength);
            for (int n = 0; n < 100000 && coroutines.Count > 0; n++)
            {
                foreach (Coroutine c in coroutines.ToList())
                {
                    if (c.waitingOn is WWW www)
                    {
                        www.Wait();
                    }
                }
                RunFrame(frameLength);
            }
        }

        internal static void Remap(Object made, Dictionary<Object, Object> map)
        {
            for (Type type = made.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(made) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        f.SetValue(made, copy);
                    }
                }
            }
        }
    }
}
