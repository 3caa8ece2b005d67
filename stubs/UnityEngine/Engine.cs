// Stand-in for the Unity engine (not Unity itself): the part that runs the scripts. It loads a
// scene built by a function, calls the scripts' messages in Unity's order, runs Invoke, coroutines
// and Destroy on game time, clones prefabs, and records what was drawn. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static Action<string> Print = Console.WriteLine;
        internal static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Rect rect, GUIStyle style)> boxes = new List<(Rect, GUIStyle)>();
        internal static bool quit, loading;
        internal static int pendingLoad = -1;
        static int frame;
        static double time;
        const double Epsilon = 1e-6;

        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public double at;
            public int frame;
        }

        // The whole scene is built, then every active object's Awake and OnEnable run.
        internal static void LoadScene(int index)
        {
            pendingLoad = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            boxes.Clear();
            Time.timeSinceLevelLoad = 0;
            loading = true;
            Scenes[index].Value();
            loading = false;
            Print("scene loaded: " + Scenes[index].Key);
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy) Activate(g, true);
        }

        // A prefab is not in the scene: its scripts never run.
        internal static void Prefab(GameObject root)
        {
            foreach (GameObject g in Tree(root))
            {
                g.isPrefab = true;
                objects.Remove(g);
            }
        }

        // One frame: Start for new behaviours, FixedUpdate, the host's contacts, Update, Invoke and
        // coroutines, OnGUI, then Destroy and a scene load.
        internal static void Step(float dt, Action contacts = null)
        {
            frame++;
            time += dt;
            Time.deltaTime = dt;
            Time.timeSinceLevelLoad += dt;
            Input.NextFrame();
            Each("Start", false);
            // Runs once per step with that step's dt, while Unity calls FixedUpdate on a fixed
            // timestep, zero or more times in a frame.
            Each("FixedUpdate");
            contacts?.Invoke();
            Each("Update");
            foreach (var i in Due(invokes, i => i.at))
                if (!i.owner.destroyed) Call(i.owner, i.method);
            foreach (Routine r in routines.ToList())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || (frame > r.frame && time >= r.at - Epsilon && !Advance(r)))
                    routines.Remove(r);
            boxes.Clear();
            Each("OnGUI");
            for (var now = Due(doomed, d => d.at); now.Count > 0; now = Due(doomed, d => d.at))
                foreach (var d in now) DestroyNow(d.target);
            if (pendingLoad >= 0) LoadScene(pendingLoad);
        }

        // Takes out of the list what is due by now.
        static List<T> Due<T>(List<T> list, Func<T, double> at)
        {
            var now = list.FindAll(x => at(x) <= time + Epsilon);
            list.RemoveAll(x => at(x) <= time + Epsilon);
            return now;
        }

        static List<MonoBehaviour> Running(bool started) => objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken && b.started == started).ToList();

        // A behaviour switched off or removed earlier in the pass gets nothing.
        static void Each(string message, bool started = true)
        {
            foreach (MonoBehaviour b in Running(started))
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, message);
                }
        }

        static List<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject))).ToList();

        // Awake (once) and OnEnable for the behaviours of one object that has become active.
        static void Activate(GameObject g, bool onlyNew)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (b.destroyed || !g.activeInHierarchy || (onlyNew && b.awoken)) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    if (b is MonoBehaviour) Call(b, "Awake");
                }
                if (b.enabled && g.activeInHierarchy) Toggle(b, true);
            }
        }

        internal static void Toggle(Behaviour b, bool on)
        {
            if (b is MonoBehaviour) Call(b, on ? "OnEnable" : "OnDisable");
            b.Switch(on);
        }

        static void Deactivate(GameObject root)
        {
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy))
                foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList())
                    Toggle(b, false);
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.active == value) return;
            bool was = g.activeInHierarchy;
            if (was && !loading && !g.isPrefab) Deactivate(g);
            g.active = value;
            if (!was && g.activeInHierarchy && !loading && !g.isPrefab)
                foreach (GameObject child in Tree(g).Where(c => c.activeInHierarchy)) Activate(child, false);
        }

        internal static T AddComponent<T>(GameObject g, T component) where T : Component
        {
            component.gameObject = g;
            FillSerialized(component);
            g.components.Add(component);
            if (!loading && !g.isPrefab && objects.Contains(g) && g.activeInHierarchy) Activate(g, true);
            return component;
        }

        // Public arrays, Lists and serializable classes are never null, as the serializer gives them.
        static void FillSerialized(object target)
        {
            // Only public fields are filled here; Unity's serializer also covers non-public fields
            // marked with SerializeField.
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                bool own = t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsEnum;
                if (value == null)
                {
                    if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (own || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) value = Activator.CreateInstance(t);
                    else continue;
                }
                else if (!(own && t.IsValueType)) continue;
                if (own) FillSerialized(value);
                f.SetValue(target, value);
            }
        }

        // Clones the whole hierarchy; references into it point at the clone's own parts.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Clone(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            if (!loading && clone.activeInHierarchy)
                foreach (GameObject g in Tree(clone).Where(g => g.activeInHierarchy)) Activate(g, true);
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.SetParent(parent);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = g;
                if (copy is Behaviour b) b.awoken = b.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object target, float t)
        {
            if (target != null) doomed.Add((target, time + t));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            // OnDisable is sent on the way out but OnDestroy never is, while Unity sends OnDestroy
            // to each destroyed script.
            if (target is GameObject root)
            {
                if (root.activeInHierarchy && !root.isPrefab) Deactivate(root);
                foreach (GameObject g in Tree(root))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
                root.transform.SetParent(null);
            }
            else if (target is Component c)
            {
                // A Transform is removed like any other component here, while Unity refuses to
                // destroy a Transform and logs an error.
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Toggle(b, false);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// A method name that no script has is dropped silently when it falls due, while Unity logs
        /// that the method could not be called.
        /// </summary>
        internal static void Invoke(MonoBehaviour owner, string method, float t) => invokes.Add((owner, method, time + t));

        // A coroutine runs at once to its first yield; yields wait a frame, a WaitForSeconds, or
        // run a nested IEnumerator to its end.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // Starts even when the owner's object is inactive, running to its first yield, while
            // Unity refuses and logs an error; Step then drops the routine at its first check.
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext())
                {
                    r.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    r.stack.Push(inner);
                    continue;
                }
                r.frame = frame;
                // Any other yielded value, null included, waits for the next frame, while Unity
                // gives its other yield instructions their own waits.
                r.at = time + (top.Current is WaitForSeconds w ? w.seconds : 0);
                return true;
            }
            return false;
        }

        // SendMessage: every script on the object that has the method gets it.
        internal static bool Send(GameObject g, string method, object argument, bool requireReceiver = false)
        {
            bool received = false;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, method, argument);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
            return received;
        }

        // A script's exception is printed and the frame goes on, as in Unity.
        static bool Call(Behaviour b, string method, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[(b.GetType(), method)] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Print("Exception: " + e.InnerException);
            }
            return true;
        }
    }
}
