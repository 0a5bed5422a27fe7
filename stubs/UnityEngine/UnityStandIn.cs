// The stand-in's own driver (no Unity type): it keeps the scene's objects, calls MonoBehaviour
// messages by name as Unity does, runs Invoke and coroutines, and is what host/ and the tests call
// to advance the clock frame by frame and to send the app to the background and back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityStandIn
    {
        internal static readonly List<GameObject> sRoots = new List<GameObject>();
        static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> sMessageCache = new Dictionary<string, MethodInfo>();
        static string sPendingScene;

        /// <summary>Exceptions thrown by the game's messages, logged and passed over as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Every scene name asked of SceneManager.LoadScene, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        /// <summary>Empties the scene, the timers, the clock and PlayerPrefs, as a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in sRoots.ToArray()) DestroyNow(root);
            sRoots.Clear();
            sInvokes.Clear();
            sDestroyQueue.Clear();
            sPendingScene = null;
            Exceptions.Clear();
            LoadedScenes.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        /// <summary>Drops what PlayerPrefs holds in memory, so that the next read comes from its file.</summary>
        public static void ReloadPlayerPrefs() { PlayerPrefs.Reload(); }

        /// <summary>Runs frames of dt seconds until seconds have passed, counted in unscaled time whatever Time.timeScale is.</summary>
        public static void Advance(float seconds, float dt = 1f / 60f)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 1e-6f) Frame(Math.Min(dt, Math.Max(end - Time.realtimeSinceStartup, 1e-4f)));
        }

        /// <summary>One frame: Start, FixedUpdate for each fixed step passed, Update, Invoke, coroutines, LateUpdate, then destruction and scene loads.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            Time.Step(dt);
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.mStarted || !mb.isActiveAndEnabled || mb.mDestroyed) continue;
                mb.mStarted = true;
                CallMessage(mb, "Start", null, false);
            }
            while (Time.TakeFixedStep())
            {
                foreach (MonoBehaviour mb in live)
                    if (mb.mStarted && !mb.mDestroyed && mb.isActiveAndEnabled) CallMessage(mb, "FixedUpdate", null, false);
            }
            Time.EndFixedSteps();
            foreach (MonoBehaviour mb in live)
                if (mb.mStarted && !mb.mDestroyed && mb.isActiveAndEnabled) CallMessage(mb, "Update", null, false);
            RunInvokes();
            // A coroutine here advances only while its behaviour is active and enabled, unlike
            // Unity, where disabling a MonoBehaviour leaves its coroutines running and only
            // deactivating the GameObject or destroying the behaviour stops them.
            foreach (MonoBehaviour mb in LiveBehaviours())
                foreach (Coroutine co in mb.mCoroutines.ToArray())
                    if (!co.mDone && mb.isActiveAndEnabled) StepCoroutine(co);
            foreach (MonoBehaviour mb in live)
                if (mb.mStarted && !mb.mDestroyed && mb.isActiveAndEnabled) CallMessage(mb, "LateUpdate", null, false);
            EndOfFrame();
        }

        /// <summary>The app goes to the background: OnApplicationPause(true) to every active behaviour.</summary>
        public static void SendToBackground() { SendPause(true); }
        /// <summary>The app comes back: OnApplicationPause(false) to every active behaviour.</summary>
        public static void ReturnToForeground() { SendPause(false); }

        static void SendPause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.isActiveAndEnabled && !mb.mDestroyed) CallMessage(mb, "OnApplicationPause", paused, false);
        }

        internal static List<GameObject> AllGameObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in sRoots.ToArray()) Walk(root, all);
            return all;
        }
        static void Walk(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.mChildren.ToArray()) Walk(t.gameObject, all);
        }
        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllGameObjects())
                foreach (Component c in go.mComponents.ToArray())
                    if (c is MonoBehaviour && !c.mDestroyed) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.activeInHierarchy) return;
            mb.mAwoken = true;
            CallMessage(mb, "Awake", null, false);
            if (mb.mEnabled && !mb.mDestroyed) CallMessage(mb, "OnEnable", null, false);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            List<GameObject> tree = new List<GameObject>();
            Walk(go, tree);
            foreach (GameObject g in tree)
            {
                if (g != go && !g.mActiveSelf) continue;
                if (g != go && g.transform.parent != null && g.transform.parent.gameObject.activeInHierarchy != active) continue;
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.mDestroyed) continue;
                    if (active)
                    {
                        if (!mb.mAwoken) { mb.mAwoken = true; CallMessage(mb, "Awake", null, false); }
                        if (mb.mEnabled && !mb.mDestroyed) CallMessage(mb, "OnEnable", null, false);
                    }
                    else if (mb.mAwoken && mb.mEnabled)
                    {
                        CallMessage(mb, "OnDisable", null, false);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.mAwoken || !mb.gameObject.activeInHierarchy) return;
            CallMessage(mb, mb.mEnabled ? "OnEnable" : "OnDisable", null, false);
        }

        internal static MethodInfo FindMessage(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (sMessageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
                if (found != null) break;
            }
            sMessageCache[key] = found;
            return found;
        }

        /// <summary>Calls a message by name with no argument or one, as Unity does; false where the type has none.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool optionalArg)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, arg == null ? 0 : 1);
            object[] args = arg == null ? null : new object[] { arg };
            if (m == null && optionalArg)
            {
                m = FindMessage(mb.GetType(), name, arg == null ? 1 : 0);
                args = m != null && arg == null ? new object[] { DefaultOf(m.GetParameters()[0].ParameterType) } : null;
            }
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            sInvokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            sInvokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return sInvokes.Exists(e => e.target == (object)target && e.method == method);
        }

        static void RunInvokes()
        {
            while (true)
            {
                InvokeEntry next = null;
                foreach (InvokeEntry e in sInvokes)
                    if (e.due <= Time.time + 1e-6f && (next == null || e.due < next.due)) next = e;
                if (next == null) return;
                if (next.target.mDestroyed) { sInvokes.Remove(next); continue; }
                if (next.repeat > 0) next.due += next.repeat; else sInvokes.Remove(next);
                MethodInfo m = FindMessage(next.target.GetType(), next.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called."); continue; }
                try { m.Invoke(next.target, null); }
                catch (TargetInvocationException ex) { Report(ex.InnerException); }
            }
        }

        /// <summary>Runs a coroutine up to its next yield, if what it waits on is over.</summary>
        internal static void StepCoroutine(Coroutine co)
        {
            if (co.mWaitingOn is WaitForSeconds && Time.time + 1e-6f < co.mResumeAt) return;
            if (co.mWaitingOn is Coroutine && !((Coroutine)co.mWaitingOn).mDone) return;
            co.mWaitingOn = null;
            while (co.mStack.Count > 0)
            {
                IEnumerator top = co.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; co.mStack.Clear(); break; }
                if (!more) { co.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co.mStack.Push((IEnumerator)y); continue; }
                // Any yielded value other than WaitForSeconds, a Coroutine or a nested IEnumerator
                // resumes at the next frame's coroutine step here, so WaitForEndOfFrame and
                // WaitForFixedUpdate also wait one frame, unlike Unity, which resumes them at the
                // end of the frame or after FixedUpdate.
                co.mWaitingOn = y;
                if (y is WaitForSeconds) co.mResumeAt = Time.time + ((WaitForSeconds)y).mSeconds;
                return;
            }
            co.mDone = true;
            co.mOwner.mCoroutines.Remove(co);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> e in sDestroyQueue.ToArray())
            {
                if (e.Value > Time.time + 1e-6f) continue;
                sDestroyQueue.Remove(e);
                DestroyNow(e.Key);
            }
            if (sPendingScene != null)
            {
                sPendingScene = null;
                foreach (GameObject root in sRoots.ToArray())
                    if (!root.mKeepOnLoad) DestroyNow(root);
            }
        }

        internal static void RequestScene(string name)
        {
            LoadedScenes.Add(name);
            sPendingScene = name;
            Debug.Log("SceneManager.LoadScene: " + name);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Walk(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.mComponents.ToArray()) SendDestroyMessages(c);
                go.transform.SetParentRaw(null);
                sRoots.Remove(go);
                foreach (GameObject g in tree) MarkDestroyed(g);
                return;
            }
            Component comp = obj as Component;
            // Destroying a Transform destroys its whole GameObject in this stub, whereas Unity
            // refuses to destroy a Transform component and logs an error.
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null)
            {
                SendDestroyMessages(comp);
                comp.mDestroyed = true;
                comp.gameObject.mComponents.Remove(comp);
                return;
            }
            obj.mDestroyed = true;
        }

        static void SendDestroyMessages(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.mDestroyed || !mb.mAwoken) return;
            if (mb.mEnabled && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnDisable", null, false);
            CallMessage(mb, "OnDestroy", null, false);
            mb.StopAllCoroutines();
            CancelInvokes(mb, null);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.mDestroyed = true;
            foreach (Component c in go.mComponents)
            {
                c.mDestroyed = true;
                if (c is MonoBehaviour) { CancelInvokes((MonoBehaviour)c, null); ((MonoBehaviour)c).StopAllCoroutines(); }
            }
        }
    }
}
