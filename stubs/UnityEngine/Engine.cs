// Stands in for Unity's player loop: the host boots it, steps frames and builds each loaded scene's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public double At;
            public int Frame;
        }

        // Scene GameObjects in creation order (prefab templates are not here).
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<AsyncOperation> s_SceneOps = new List<AsyncOperation>();
        internal static int s_ActiveScene;
        internal static int s_Phase;        // counts coroutine phases, so a yield resumes in a later phase
        static double s_FixedAccumulator;
        static readonly Dictionary<string, Dictionary<Type, MethodInfo>> s_Methods = new Dictionary<string, Dictionary<Type, MethodInfo>>();

        public static bool QuitRequested { get; internal set; }
        public static bool EchoLog { get; set; }

        /// <summary>A scene became active, after the old scene's objects were destroyed.</summary>
        public static event Action<int> SceneLoaded;

        /// <summary>
        /// Resets the engine: every live object is dropped (and reads as null), scene 0 is active and
        /// empty, time starts again, settings are read and PlayerPrefs reloaded. Handlers of
        /// SceneLoaded are kept; SceneLoaded is not raised (SceneManager.LoadScene(0) does that).
        /// </summary>
        public static void Boot(string persistentDataPath = null)
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_SceneOps.Clear();
            s_ActiveScene = 0;
            s_Phase = 0;
            s_FixedAccumulator = 0;
            QuitRequested = false;
            Time.Reset();
            Input.TouchFramesLeft = 0;
            Resources.ClearCache();
            Application.Configure(persistentDataPath);
            WWW.Configure();
            PlayerPrefs.Load();
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            var clock = Stopwatch.StartNew();
            bool network = WWW.s_InFlight > 0;

            RunSceneOps();
            Time.BeginFrame();

            // Start, before the first Update of each behaviour.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_Started || !b.m_Awoken || !b.m_Enabled || b.m_Destroyed || !b.gameObject.activeInHierarchy) continue;
                b.m_Started = true;
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }

            // FixedUpdate as many times as the fixed step fits in the frame's time.
            s_FixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixed = true;
                CallAll("FixedUpdate");
                Coroutine.ResumeAll(Coroutine.Kind.FixedUpdate);
                Time.s_InFixed = false;
            }

            CallAll("Update");
            RunInvokes();
            Coroutine.ResumeAll(Coroutine.Kind.NextFrame);
            CallAll("LateUpdate");
            // OnGUI is sent once per frame here, while Unity sends it once per GUI event, so
            // usually at least twice a frame.
            CallAll("OnGUI");
            Coroutine.ResumeAll(Coroutine.Kind.EndOfFrame);
            RunDestroys();
            s_Coroutines.RemoveAll(c => c.m_Done);
            if (Input.TouchFramesLeft > 0) Input.TouchFramesLeft--;

            // While a request is in flight the frame lasts its time for real, so timeouts are real.
            if (network || WWW.s_InFlight > 0)
            {
                int rest = (int)(Time.deltaTime * 1000f - clock.ElapsedMilliseconds);
                if (rest > 0) Thread.Sleep(rest);
            }
        }

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Steps frames until the condition holds (checked before each frame).</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 20000)
        {
            for (int i = 0; i < maxFrames && !condition(); i++) Step();
            return condition();
        }

        /// <summary>One touch for the next frame.</summary>
        public static void Touch()
        {
            Input.TouchFramesLeft = 1;
        }

        #region Scenes
        internal static AsyncOperation QueueScene(int index)
        {
            if (index < 0 || index >= SceneManagement.SceneManager.sceneCountInBuildSettings)
            {
                Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation { m_Scene = index };
            s_SceneOps.Add(op);
            return op;
        }

        // Loads come in call order; one held back by allowSceneActivation holds back those after it.
        static void RunSceneOps()
        {
            while (s_SceneOps.Count > 0)
            {
                AsyncOperation op = s_SceneOps[0];
                // A held-back load waits at 0.9 as in Unity, but here loading takes no time: a
                // queued load reaches 0.9 on its first frame and, if allowed, finishes in that
                // same frame.
                op.m_Progress = Math.Max(op.m_Progress, 0.9f);
                if (!op.allowSceneActivation) return;
                s_SceneOps.RemoveAt(0);
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
                }
                s_ActiveScene = op.m_Scene;
                op.m_Progress = 1f;
                op.m_IsDone = true;
                try { SceneLoaded?.Invoke(op.m_Scene); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        #endregion

        #region Messages
        internal static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour b) list.Add(b);
                }
            }
            return list;
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_Started && b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        /// <summary>The most derived method of that name (any access) taking at most one argument, or null.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!s_Methods.TryGetValue(name, out var byType)) s_Methods[name] = byType = new Dictionary<Type, MethodInfo>();
            if (byType.TryGetValue(type, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length == 0) found = m;
                    }
                }
            }
            byType[type] = found;
            return found;
        }

        /// <summary>Calls a message; an exception is logged and the caller goes on, as in Unity.</summary>
        internal static object Send(Component target, string message, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            return m == null ? null : Call(target, m, arg);
        }

        internal static object Call(Component target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Awake on first activation, then OnEnable when enabled.</summary>
        internal static void AwakeAndEnable(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, "Awake");
            }
            if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (inv.At > Time.s_Time || inv.Frame >= Time.frameCount) continue;
                s_Invokes.Remove(inv);
                if (!inv.Target) continue;
                MethodInfo m = FindMethod(inv.Target.GetType(), inv.Method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.Target.GetType().Name + "." + inv.Method + " couldn't be called.");
                else Call(inv.Target, m, null);
            }
        }
        #endregion

        #region Destroy
        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = s_Destroys.FindAll(d => d.Value <= Time.s_Time);
                if (due.Count == 0) return;
                s_Destroys.RemoveAll(d => d.Value <= Time.s_Time);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.ActivationChanged(false);
                foreach (GameObject g in go.Subtree(true))
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour b && b.m_Awoken) Send(b, "OnDestroy");
                    }
                }
                go.transform.SetParentRaw(null);
                foreach (GameObject g in go.Subtree(true))
                {
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                        if (c is MonoBehaviour b) Coroutine.StopAll(b);
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Coroutine.StopAll(b);
                    if (b.m_Awoken && b.m_Enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    if (b.m_Awoken) Send(b, "OnDestroy");
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }
        #endregion
    }
}
