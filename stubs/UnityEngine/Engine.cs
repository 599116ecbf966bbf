// Stand-in for Unity's host loop and asset store, not the engine. Engine.Frame, Engine.Clear and
// Resources.Add are host-only: the program that plays the scene calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static int frame;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // One frame: Start where due, one fixed step (FixedUpdate, then every non-kinematic
        // Rigidbody moves by its velocity), Update, coroutines, LateUpdate.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.started && Alive(b))
                {
                    b.started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null) b.StartCoroutine(routine);
                }
            // This stub runs exactly one fixed step per frame, with the frame's deltaTime; Unity
            // runs FixedUpdate zero or more times per frame at Time.fixedDeltaTime.
            Run("FixedUpdate");
            // Only velocity moves bodies in this stub: there is no gravity, drag, rotation or
            // collision, all of which Unity's physics applies.
            foreach (Rigidbody rb in Scene().SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic) rb.transform.position += rb.velocity * deltaTime;
            Run("Update");
            foreach (MonoBehaviour b in Behaviours())
                foreach (Routine r in b.routines.ToList())
                    if (Alive(b) && r.Due && !r.Step()) b.routines.Remove(r);
            Run("LateUpdate");
            Input.touches = new Touch[0];
            Input.mouseButtonDown = Input.mouseButtonUp = false;
            Input.keysDown.Clear();
        }

        // Unloads the scene and the assets the host added.
        public static void Clear()
        {
            foreach (GameObject go in roots.SelectMany(r => r.Tree()).ToList()) go.destroyed = true;
            roots.Clear();
            Resources.assets.Clear();
            Input.touches = new Touch[0];
            Input.mouseButtonDown = Input.mouseButtonUp = false;
            Input.keysDown.Clear();
            Input.keysHeld.Clear();
            Input.axes.Clear();
            Input.acceleration = Vector3.zero;
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return roots.ToList().SelectMany(r => r.LiveTree()).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Scene().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && b.go.Live;
        }

        static void Run(string name)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && Alive(b)) Call(b, name);
        }

        // Awake and OnEnable for what a change brings into the scene, OnDisable (and the end of its
        // coroutines) for what it takes out.
        internal static void Change(GameObject go, Action change)
        {
            List<MonoBehaviour> before = go.LiveTree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            change();
            List<MonoBehaviour> after = go.LiveTree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in before.Except(after))
            {
                b.routines.Clear();
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            foreach (MonoBehaviour b in after.Except(before))
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && Alive(b)) Call(b, "OnEnable");
            }
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            return m == null ? null : Invoke(b, m);
        }

        internal static object Invoke(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            // An exception thrown by a script ends the whole Frame call in this stub, while Unity
            // logs it and goes on with the other scripts.
            return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        // Messages are found by name through the class chain, private ones included.
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + parameters;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= parameters);
            return methods[key] = m;
        }

        internal class Routine
        {
            internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
            int yieldFrame;
            float until;

            internal bool Due { get { return frame > yieldFrame && Time.time >= until - 0.0001f; } }

            // Runs to the next yield; false once the routine has ended.
            internal bool Step()
            {
                while (stack.Count > 0)
                {
                    IEnumerator e = stack.Peek();
                    if (!e.MoveNext()) { stack.Pop(); continue; }
                    IEnumerator nested = e.Current as IEnumerator;
                    if (nested != null) { stack.Push(nested); continue; }
                    // Any other yielded value, such as WaitForFixedUpdate or WaitForEndOfFrame,
                    // just waits for the next frame in this stub, while Unity resumes those at
                    // their own points in the loop.
                    WaitForSeconds wait = e.Current as WaitForSeconds;
                    yieldFrame = frame;
                    until = wait == null ? 0 : Time.time + wait.seconds;
                    return true;
                }
                return false;
            }
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        // Host-only: an added GameObject is an asset, no longer part of the scene.
        public static void Add(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.asset = true;
                Engine.roots.Remove(go);
            }
            assets[path] = asset;
        }
    }
}
