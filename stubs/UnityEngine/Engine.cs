// Stand-in for the Unity engine's player loop: messages found by name, the life cycle, frames of
// 1/30 s, coroutines and their waits in scaled time, deferred destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double waitStart;
            public int frame;
            public bool stopped;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool building;

        /// <summary>Exceptions thrown by the scripts, printed and kept, as Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static string activeScene;

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Empties the world and the prefs (for a fresh start in tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            errors.Clear();
            pendingScene = null;
            Time.Reset();
            PlayerPrefs.DeleteAll();
        }

        internal static void LoadScene(string name) { pendingScene = name; }

        public static void Frames(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 30); i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started || !b.live) continue;
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once in each 1/30 s frame here, unlike Unity, which calls
            // it on its own fixed timestep, so zero, one or several times in a frame.
            foreach (Behaviour b in LiveBehaviours()) if (b.live) Send(b, "FixedUpdate");
            foreach (Behaviour b in LiveBehaviours()) if (b.live) Send(b, "Update");
            foreach (Routine r in routines.ToList())
                if (!r.stopped && r.frame < Time.frameCount && Ready(r)) Step(r);
            routines.RemoveAll(r => r.stopped);
            foreach (Behaviour b in LiveBehaviours()) if (b.live) Send(b, "LateUpdate");
            Input.Release();
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingScene != null) LoadNow();
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(root);
            Debug.Log("[scene] " + name);
            activeScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject root in roots.ToList()) if (root.activeInHierarchy) Wake(root);
        }

        internal static IEnumerable<GameObject> AllObjects() { return roots.ToList().SelectMany(Tree); }

        /// <summary>Every object in the world, roots first, each followed by its children.</summary>
        public static List<GameObject> Objects() { return AllObjects().ToList(); }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform) foreach (GameObject x in Tree(child.gameObject)) yield return x;
        }

        static List<Behaviour> LiveBehaviours()
        {
            return AllObjects().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live).ToList();
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Wake(go);
            else if (wasActive && !now) Sleep(go);
        }

        internal static void Wake(GameObject go)
        {
            if (building) return;
            foreach (GameObject g in Tree(go).ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (!g.activeInHierarchy || b.destroyed) continue;
                    if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                    if (!b.live && b.enabled && g.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
                }
        }

        internal static void Sleep(GameObject go)
        {
            if (building) return;
            foreach (GameObject g in Tree(go).ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (!g.activeInHierarchy || b.destroyed)
                        foreach (Routine r in routines.Where(r => r.owner == (object)b)) r.stopped = true;
                    if (b.live && !(b.enabled && g.activeInHierarchy && !b.destroyed)) { b.live = false; Send(b, "OnDisable"); }
                }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name);
            return messages[(type, name)] = found;
        }

        /// <summary>Calls the message on the behaviour if it has one; exceptions are logged, as in Unity.</summary>
        public static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo method = FindMessage(b.GetType(), message);
            if (method == null) return;
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
                // Any message that returns IEnumerator is started as a coroutine here, Update,
                // FixedUpdate and LateUpdate included, unlike Unity, which refuses those three as
                // coroutines.
                if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Debug.Log("[exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("[error] Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var r = new Routine { owner = owner, body = body, frame = Time.frameCount };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == (object)owner)) r.stopped = true;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds w) return Time.scaledTime - r.waitStart >= w.seconds - 1e-4;
            if (r.wait is WaitUntil u) return u.predicate();
            // Any other yielded value, a nested IEnumerator or Coroutine included, resumes the
            // routine on the next frame, unlike Unity, which waits until the nested routine has
            // finished.
            return true;
        }

        static void Step(Routine r)
        {
            r.frame = Time.frameCount;
            try
            {
                if (!r.body.MoveNext()) { r.stopped = true; return; }
            }
            catch (Exception e) { r.stopped = true; Report(e); return; }
            r.wait = r.body.Current;
            r.waitStart = Time.scaledTime;
        }

        internal static void Destroy(Object target)
        {
            if (target != null && !pendingDestroy.Contains(target)) pendingDestroy.Add(target);
        }

        static void DestroyNow(Object target)
        {
            if (target is null || target.destroyed) return;
            if (target is GameObject go)
            {
                bool was = go.activeInHierarchy;
                foreach (GameObject g in Tree(go).ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                if (was) Sleep(go);
                DetachDestroyed(go);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Behaviour b)
                {
                    foreach (Routine r in routines.Where(r => r.owner == (object)b)) r.stopped = true;
                    if (b.live) { b.live = false; Send(b, "OnDisable"); }
                }
            }
            else target.destroyed = true;
        }

        static void DetachDestroyed(GameObject go)
        {
            Transform parent = go.transform.parent;
            if (parent == null) { roots.Remove(go); return; }
            bool wasBuilding = building;
            building = true;
            try { go.transform.SetParent(null); roots.Remove(go); }
            finally { building = wasBuilding; }
        }

        /// <summary>
        /// Delivers a trigger or collision message to every live script on the object, unless all of
        /// its colliders are disabled.
        /// </summary>
        public static void Deliver(GameObject target, string message, object argument)
        {
            var colliders = target.GetComponents<Collider>();
            if (colliders.Length > 0 && colliders.All(c => !c.enabled)) return;
            // Disabled scripts get nothing here, unlike Unity, which sends trigger and collision
            // messages to disabled scripts as well.
            foreach (Behaviour b in target.components.OfType<Behaviour>().ToList())
                if (b.live) Send(b, message, argument);
        }
    }
}
