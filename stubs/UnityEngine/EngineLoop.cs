// Stand-in for the Unity engine's player loop (host): messages, frames, Invoke, coroutines,
// destruction and scene loading. example/ and the tests drive it; src/ never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }
        class PendingDestroy { public Object target; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> toDestroy = new List<PendingDestroy>();
        static readonly Dictionary<Type, Component> found = new Dictionary<Type, Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// Frames of 1/60 s add up with float error; a wait this close to its end counts as done.
        const float Epsilon = 1e-4f;
        internal static bool building;
        internal static string sceneName = "";
        static string pendingScene;
        static int pendingFrames;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// Every loaded object that is not destroyed, in creation order.
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// Runs frames of 1/60 s.
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++) Frame();
        }

        /// Runs that many seconds' worth of frames.
        public static void Run(float seconds) { Step((int)Math.Round(seconds * 60)); }

        /// Empties the scene, PlayerPrefs, input, time and timeScale.
        public static void Reset()
        {
            Unload();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
            pendingScene = null; sceneName = "";
            Application.quitRequested = false;
        }

        static void Frame()
        {
            if (pendingScene != null && --pendingFrames <= 0) LoadNow();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var live = Behaviours().ToList();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Running(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live) if (mb.started && Running(mb)) Call(mb, "Update");
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.time + Epsilon).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.resumeFrame <= Time.frameCount && co.resumeAt <= Time.time + Epsilon) Advance(co);
            coroutines.RemoveAll(c => c.done);
            // Physics.Step runs once per frame here, after Update, Invoke calls and coroutines,
            // and no script ever gets FixedUpdate; Unity runs physics and FixedUpdate in its
            // fixed-timestep loop before Update, zero or more times a frame.
            Physics.Step();
            foreach (MonoBehaviour mb in Behaviours().ToList()) if (mb.started && Running(mb)) Call(mb, "LateUpdate");
            foreach (PendingDestroy d in toDestroy.Where(d => d.due <= Time.time + Epsilon).ToList())
            {
                toDestroy.Remove(d);
                DestroyNow(d.target);
            }
        }

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) if (c is MonoBehaviour mb) yield return mb;
        }

        internal static void Advance(Coroutine co)
        {
            if (co.done) return;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            co.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays a coroutine past the next frame; any other yielded value,
            // such as another Coroutine or an IEnumerator, resumes it one frame later, where Unity
            // would wait until that coroutine has finished.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// Sends a message to one script, as Unity does: found by name, public or private.
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && name == "Start")
                {
                    var co = new Coroutine { owner = mb, routine = routine };
                    coroutines.Add(co);
                    Advance(co);
                }
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }

        /// <summary>
        /// Unlike Unity's SendMessage, which by default logs an error when no script on the object
        /// has the method, a name that no script defines does nothing here.
        /// </summary>
        internal static void Send(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, args);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
        }

        /// Awake (first time) and OnEnable for an object that has just become active, then its children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// OnDisable for an object about to become inactive, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.enabled) Call(mb, "OnDisable");
                }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) toDestroy.Add(new PendingDestroy { target = obj, due = Time.time + delay });
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Erase(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Erase(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) Erase(child.gameObject);
            foreach (Component c in go.components.ToList()) Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == (object)c);
            if (c is MonoBehaviour owner) StopCoroutines(owner);
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        internal static T Find<T>() where T : Object
        {
            if (found.TryGetValue(typeof(T), out Component hit) && hit && hit.gameObject.activeInHierarchy && hit is T t) return t;
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T x) { found[typeof(T)] = c; return x; }
            return null;
        }

        internal static void RequestScene(string name, int frames)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pendingScene = name; pendingFrames = frames;
        }

        static void Unload()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && go.activeInHierarchy) Deactivate(go);
            foreach (GameObject go in objects.ToList()) if (!go.destroyed) Erase(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); found.Clear();
            Physics.Clear();
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            Unload();
            sceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only the name of Unity's Scene; buildIndex, isLoaded and its other members are absent from
    /// this stub.
    /// </summary>
    public struct Scene { public string name; }

    public static class SceneManager
    {
        /// (host) Registers how a scene is built.
        public static void AddScene(string name, Action build) { EngineLoop.scenes[name] = build; }
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName, 1); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineLoop.RequestScene(sceneName, 2);
            return new AsyncOperation();
        }
        public static Scene GetActiveScene() { return new Scene { name = EngineLoop.sceneName }; }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Has none of Unity's AsyncOperation members, such as isDone, progress or
    /// allowSceneActivation; the requested scene loads two frames on whatever is done with this
    /// object.
    /// </summary>
    public class AsyncOperation { }
}
