// Stand-in for the Unity player's loop: the scene's objects, Awake/OnEnable/Start, the frame order,
// mouse messages, coroutines, Instantiate and deferred Destroy. Host.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal bool done;
        internal object wait;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int frame;
        static bool endOfFrame;
        static GameObject mouseTarget;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Clear()
        {
            objects.Clear(); behaviours.Clear(); routines.Clear(); pendingDestroy.Clear(); prefabs.Clear();
            frame = 0;
            mouseTarget = null;
        }

        /// <summary>A method without arguments, of any visibility, on the type or a base type.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's method; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static object Invoke(MonoBehaviour b, MethodInfo m)
        {
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static void Message(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null) Invoke(b, m);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (b.Live) Message(b, "OnEnable");
        }

        /// <summary>Awake and OnEnable for every script that has just come into the running scene.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.Running) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Instantiate: the whole hierarchy and its components, fields inside it pointed at the copies.</summary>
        internal static GameObject Copy(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            place?.Invoke(copy.transform);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { self = source.self };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType(), false);
            foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    // Every writable instance field is copied, private or not, but a non-null
                    // field holding a reference type other than Object, Object[] or string (a
                    // List, say) keeps its constructor value on the copy; Unity copies only
                    // serialized fields, so it skips private fields without SerializeField and
                    // does copy serializable lists.
                    object v = f.GetValue(from);
                    if (v is Object o) f.SetValue(to, map.TryGetValue(o, out var mapped) ? mapped : o);
                    else if (v is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] is Object e && map.TryGetValue(e, out var m)) copied[i] = m;
                        f.SetValue(to, copied);
                    }
                    else if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
                }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var c = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.body.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { Debug.LogError(e); c.done = true; return; }
            c.wait = c.body.Current;
            c.frame = endOfFrame && c.wait is WaitForEndOfFrame ? frame + 1 : frame;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
        }

        static bool Due(Coroutine c)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame && frame >= c.frame;
            if (endOfFrame) return false;
            if (c.wait is Coroutine inner) return inner.done;
            if (c.wait is WaitForSeconds) return frame > c.frame && Time.time >= c.until;
            return frame > c.frame;
        }

        static void RunRoutines()
        {
            foreach (var c in routines.ToList())
            {
                if (c.done) continue;
                if (!c.owner.Alive || !c.owner.gameObject.Running) c.done = true;
                else if (Due(c)) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        static void DestroyPending()
        {
            foreach (var go in pendingDestroy.ToList())
            {
                if (go.destroyed) continue;
                go.transform.parent?.children.Remove(go.transform);
                // Destroyed objects get no OnDisable or OnDestroy message here, unlike Unity.
                MarkDestroyed(go);
            }
            pendingDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => !b.Alive);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void Mouse(string message)
        {
            if (mouseTarget == null || !mouseTarget.Running) return;
            foreach (var b in mouseTarget.components.OfType<MonoBehaviour>().ToList())
                if (b.Live) Message(b, message);
        }

        /// <summary>One frame, in Unity's order.</summary>
        internal static void RunFrame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realTime += seconds;
            Input.BeginFrame();
            foreach (var b in behaviours.ToList())
                if (b.Live && b.awoken && !b.started) { b.started = true; Message(b, "Start"); }
            if (Input.down)
            {
                mouseTarget = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
                Mouse("OnMouseDown");
            }
            if (Input.up) { Mouse("OnMouseUp"); mouseTarget = null; }
            else if (Input.held && !Input.down) Mouse("OnMouseDrag");
            // Only Start and Update reach scripts in each frame; Unity's FixedUpdate and
            // LateUpdate are never called in this stub.
            foreach (var b in behaviours.ToList())
                if (b.Live && b.started) Message(b, "Update");
            RunRoutines();
            DestroyPending();
            endOfFrame = true;
            RunRoutines();
            endOfFrame = false;
            DestroyPending();
        }
    }
}
