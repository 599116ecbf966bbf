// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour),
// not the engine: only the members the scripts call, doing their plain work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Dead { get { return destroyed; } }

        // Unity's rule: a destroyed object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity's Instantiate takes any Object, and for a component it clones the whole GameObject
        /// and returns the copy's component; this stub casts to GameObject, so passing a component
        /// throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).CloneTree();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ((GameObject)original).CloneTree(position, rotation);
        }

        /// <summary>
        /// Unity defers Destroy to the end of the current frame; here a component is marked
        /// destroyed and removed from its GameObject at once.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                Engine.Change(go, delegate { go.destroyed = true; });
                go.transform.parent = null;
                Engine.roots.Remove(go);
                return;
            }
            Component c = (Component)o;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken && b.enabled && c.gameObject.Live) Engine.Call(b, "OnDisable");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Scene().Select(go => go.Get<T>()).FirstOrDefault(c => c != null);
        }

        internal object ShallowCopy() { return MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, asset;
        readonly Transform t;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            t = new Transform { go = this };
            components.Add(t);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return t; } }

        // Active in the scene: itself and every parent active, and not an asset.
        internal bool Live
        {
            get { return activeSelf && !destroyed && (t.parent == null ? !asset && Engine.roots.Contains(this) : t.parent.gameObject.Live); }
        }

        public bool active
        {
            get { return Live; }
            set { Engine.Change(this, delegate { activeSelf = value; }); }
        }

        public void SetActiveRecursively(bool state)
        {
            Engine.Change(this, delegate { foreach (GameObject go in Tree()) go.activeSelf = state; });
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in t.children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        internal IEnumerable<GameObject> LiveTree()
        {
            return Live ? Tree().Where(go => go.Live) : Enumerable.Empty<GameObject>();
        }

        internal T Get<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponent<T>() where T : Component { return Get<T>(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            return LiveTree().Select(go => go.Get<T>()).FirstOrDefault(c => c != null);
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return LiveTree().SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            Engine.Change(this, delegate { components.Add(c); });
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.Scene().FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// Unity's SendMessage logs an error when no component has the method, because
        /// RequireReceiver is the default; here a missing receiver is skipped silently.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName, 1);
                if (m != null) Engine.Invoke(b, m, value);
            }
        }

        // Instantiate: a copy of the whole tree, components and field values included; references
        // inside the tree point at the copies.
        internal GameObject CloneTree(Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Copy(null, map);
            copy.name = name + "(Clone)";
            if (position.HasValue) copy.t.position = position.Value;
            if (rotation.HasValue) copy.t.rotation = rotation.Value;
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        Array array = v as Array;
                        if (v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
                        else if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                        {
                            Array mapped = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array.GetValue(i) != null && map.ContainsKey(array.GetValue(i))) mapped.SetValue(map[array.GetValue(i)], i);
                            f.SetValue(c, mapped);
                        }
                    }
            copy.active = true;
            return copy;
        }

        GameObject Copy(Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = parent == null ? false : activeSelf };
            map[this] = copy;
            map[t] = copy.t;
            copy.t.parent = parent;
            copy.t.localPosition = t.localPosition;
            copy.t.localRotation = t.localRotation;
            copy.t.localScale = t.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)c.ShallowCopy();
                cc.go = copy;
                MonoBehaviour b = cc as MonoBehaviour;
                if (b != null) { b.awoken = b.started = false; b.routines = new List<Engine.Routine>(); }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in t.children) child.gameObject.Copy(copy.t, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        /// <summary>
        /// Unity's Component.tag can also be set; here it is read-only and returns the GameObject's
        /// tag.
        /// </summary>
        public string tag { get { return go.tag; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        internal override bool Dead { get { return destroyed || go.destroyed; } }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awoken && go.Live) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle; this one returns nothing, and
        /// StopAllCoroutines is the only way to end a routine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine();
            r.stack.Push(routine);
            if (r.Step()) routines.Add(r);
        }

        public void StopAllCoroutines() { routines.Clear(); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
