// Stand-in for the Unity 4 engine's player loop: the host (example/ and tests/) builds a scene in
// code, then steps it with Engine.Run. 50 frames a second: Awake, Start, FixedUpdate (unless
// timeScale is 0), the plain physics step, mouse messages, Update, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading = true;

        /// <summary>What Debug.Log and the stand-ins logged; the host drains it.</summary>
        public static readonly List<string> log = new List<string>();

        internal sealed class Pending
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float time;

            public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
        }

        /// <summary>A fresh start: no objects, no saved prefs, time and input at rest.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            log.Clear();
            Physics.contacts.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Random.seed = 0;
            loading = true;
        }

        /// <summary>Marks a host-built object as an asset to clone, outside the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        /// <summary>Runs the frames of that many seconds, or until the game asks for another level.</summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && Application.requestedLevel == null; i--) Frame();
        }

        public static void Frame()
        {
            if (loading)
            {
                loading = false;
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null) Awaken(go);
            }
            Time.frameCount++;
            if (Time.timeScale > 0)
            {
                Time.deltaTime = FrameTime * Time.timeScale;
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.SendMouseMessages();
            Broadcast("Update");
            foreach (Pending p in invokes.ToArray())
                if (p.time <= Time.time && invokes.Remove(p) && p.target) Call(p.target, p.method);
            // A coroutine whose object is inactive only waits here and resumes once the object is
            // active again, whereas Unity stops a coroutine for good when its object is
            // deactivated.
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner && c.owner.gameObject.activeInHierarchy && Ready(c)) Step(c);
        }

        /// <summary>Awake for each behaviour of an active hierarchy that has not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.awoken && b.enabled && !b.destroyed && go.activeInHierarchy)
                    {
                        if (!b.started)
                        {
                            b.started = true;
                            Call(b, "Start");
                            if (!go.activeInHierarchy || !b.enabled || b.destroyed) continue;
                        }
                        Call(b, message);
                    }
        }

        /// <summary>Calls a method of any visibility by name, with the argument where it takes one.</summary>
        internal static void Call(MonoBehaviour target, string method, object arg = null)
        {
            string key = target.GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == method && candidate.GetParameters().Length <= 1) m = candidate;
                methods[key] = m;
            }
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine) StartCoroutine(target, routine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waiting is WWW www) return www.Wait();
            if (c.waiting is WaitForSeconds) return Time.time >= c.until;
            return true;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.waiting = c.routine.Current;
            if (c.waiting is WaitForSeconds w) c.until = Time.time + w.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeSinceLevelLoad;
        public static float timeScale = 1;
        public static int frameCount;

        internal static void Reset()
        {
            time = deltaTime = timeSinceLevelLoad = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>Set by the host: a phone or this machine.</summary>
        public static RuntimePlatform platform;

        /// <summary>The level the game last asked for; the host shows it and stops stepping.</summary>
        public static string requestedLevel { get; private set; }

        /// <summary>
        /// Only records the name, whereas Unity goes on to load that level and destroys the current
        /// scene's objects.
        /// </summary>
        public static void LoadLevel(string name) { requestedLevel = name; }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            requestedLevel = null;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>Set by the host for each scene.</summary>
        public static int width = 1024, height = 576;
        /// <summary>
        /// A plain field that does nothing here, whereas in Unity setting it keeps the device's
        /// screen from dimming.
        /// </summary>
        public static int sleepTimeout;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        /// <summary>
        /// Does nothing here, since the ints live only in memory for the run, whereas Unity writes
        /// the prefs to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Adds the text to Engine.log instead of printing it to the console as Unity does.
        /// </summary>
        public static void Log(object message) { Engine.log.Add(message == null ? "Null" : message.ToString()); }
    }
}
