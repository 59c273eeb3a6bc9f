// The host's side of the stand-in: the world of objects and the frame loop the engine would run
// (Awake, Start, FixedUpdate and physics, Update, coroutines, Invoke timers, LateUpdate, destroys,
// scene load; a script's throw is logged as an error and the frame goes on), with the few calls a
// host needs to drive it: Reset, Hold, Step, Frames, Seconds, Asset, Open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public float at; public Action run; public Object owner; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static int frame;

        // A fresh world: every object gone (so it compares equal to null), time, input, prefs and scenes cleared.
        public static void Reset()
        {
            foreach (GameObject o in objects) Mark(o);
            objects.Clear(); pendingDestroy.Clear(); timers.Clear(); coroutines.Clear();
            Time.timeScale = 1f; Time.time = 0; Time.deltaTime = 0; Time.unscaledDeltaTime = 0; fixedTime = 0; frame = 0;
            Input.held.Clear(); Input.before.Clear();
            PlayerPrefs.ints.Clear(); Debug.log.Clear(); Application.quitRequested = false;
            Physics2D.Reset(); SceneManager.Reset();
        }

        static void Mark(GameObject o) { o.destroyed = true; foreach (Component c in o.components) c.destroyed = true; }

        // The keys held from the next frame on, by name ("right", "z", "f1"…).
        public static void Hold(params string[] keys) => Input.held = new HashSet<string>(keys);

        // Takes an object out of the world to serve as a prefab for Instantiate.
        public static GameObject Asset(GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform)) objects.Remove(t.gameObject);
            return prefab;
        }

        // Loads a scene at once, as at the start of the game.
        public static void Open(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            LoadPending();
        }

        public static void Step(float dt = 0.02f)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            float frameDelta = Time.deltaTime;

            foreach (GameObject o in Live()) AwakeTree(o);
            Call("Start", c => !c.started && c.awoken, c => c.started = true);

            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate", c => c.started);
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            Call("Update", c => c.started);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.resumeAt <= Time.time + 1e-5f && co.frame < frame && !Advance(co)) coroutines.Remove(co);
            }
            foreach (Timer t in timers.ToArray())
            {
                if (t.at > Time.time + 1e-5f) continue;
                timers.Remove(t);
                if (!t.owner.destroyed) t.run();
            }
            Call("LateUpdate", c => c.started);

            foreach (Object o in pendingDestroy.ToArray()) Remove(o);
            pendingDestroy.Clear();
            LoadPending();
            Input.before = new HashSet<string>(Input.held);
        }

        public static void Frames(int count, float dt = 0.02f) { for (int i = 0; i < count; i++) Step(dt); }

        // Runs the frames of that many seconds of the host's time.
        public static void Seconds(float seconds, float dt = 0.02f) => Frames((int)Math.Round(seconds / dt), dt);

        static void LoadPending()
        {
            if (SceneManager.pending == null) return;
            foreach (GameObject o in objects.ToArray())
                if (!o.transform.root.gameObject.keep) Remove(o);
            SceneManager.Finish();
        }

        static List<GameObject> Live() => objects.FindAll(o => !o.destroyed && o.activeInHierarchy);

        static void Call(string message, Func<Component, bool> when, Action<Component> before = null)
        {
            foreach (GameObject o in Live())
                foreach (Component c in o.components.ToArray())
                {
                    if (c.destroyed || !o.activeInHierarchy || (c is Behaviour b && !b.enabled) || !when(c)) continue;
                    before?.Invoke(c);
                    Run(c, message);
                }
        }

        internal static void AwakeTree(GameObject o)
        {
            if (!o.activeInHierarchy || !objects.Contains(o)) return;
            foreach (Component c in o.components.ToArray())
                if (!c.awoken && !c.destroyed) { c.awoken = true; Run(c, "Awake"); }
            foreach (Transform child in o.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static void Run(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Run(m, c, null);
        }

        // Calls a script's method; a throw is written to Debug's log as an error, as the engine's
        // console would show it, and the frame goes on.
        internal static void Run(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        // Runs a coroutine to its next yield; false once it has finished.
        internal static bool Advance(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { Debug.LogError(e); return false; }
            co.frame = frame;
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
            return true;
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is Transform) return;
                c.destroyed = true;
                if (c.awoken) Run(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            foreach (Transform t in Tree(go.transform))
            {
                foreach (Component comp in t.gameObject.components.ToArray())
                    if (comp.awoken && !comp.destroyed) { comp.destroyed = true; Run(comp, "OnDestroy"); }
                Mark(t.gameObject);
                objects.Remove(t.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
        }

        static List<Transform> Tree(Transform root)
        {
            var list = new List<Transform> { root };
            foreach (Transform child in root.children) list.AddRange(Tree(child));
            return list;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // A running copy of the object, its children and components, fields copied and references
        // into the copied tree pointed at the copy.
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            GameObject root = CopyTree(source, null, map, copies);
            root.name = source.name + "(Clone)";
            if (position != null) root.transform.position = position.Value;
            if (rotation != null) root.transform.rotation = rotation.Value;
            foreach (Component c in copies) Remap(c, map);
            AwakeTree(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            if (parent != null) { go.transform.parent = parent; go.transform.localPosition = source.transform.localPosition; }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)memberwise.Invoke(c, null);
                copy.awoken = copy.started = false;
                go.Attach(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, copies);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && !(v is string))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v != null && v.GetType().IsGenericType && v.GetType().Namespace == "System.Collections.Generic")
                    {
                        object copy = Activator.CreateInstance(v.GetType(), v);
                        if (copy is IList list)
                            for (int i = 0; i < list.Count; i++)
                                if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
