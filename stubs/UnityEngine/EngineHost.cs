// Stand-in for the Unity player loop: the host (example/, tests) runs frames with Step; life-cycle messages, coroutines and destruction happen here.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "stealth-game-data");
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static List<string> GuiLabels = new List<string>();
        public static event Action BeforeUpdate;
        public static event Action AfterUpdate;
        public static event Action OnReset;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Queue<Action> posted = new Queue<Action>();
        static readonly ConcurrentDictionary<(Type, string), MethodInfo> messageCache = new ConcurrentDictionary<(Type, string), MethodInfo>();

        public static void Print(string line) => Output(line);

        public static void Post(Action a)
        {
            lock (posted) posted.Enqueue(a);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.m_destroyed && go.transform.m_parent == null) DestroyNow(go);
            foreach (GameObject go in objects) go.m_destroyed = true;
            foreach (Behaviour b in behaviours) b.m_destroyed = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            lock (posted) posted.Clear();
            GuiLabels.Clear();
            Time.ResetClock();
            Random.InitState(0);
            ResetScreen();
            OnReset?.Invoke();
        }

        public static void Step()
        {
            Action[] actions;
            lock (posted)
            {
                actions = posted.ToArray();
                posted.Clear();
            }
            foreach (Action a in actions)
            {
                try { a(); }
                catch (Exception e) { LogException(e); }
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started || !b.enabledSent || b.m_destroyed) continue;
                b.started = true;
                Send(b, "Start");
            }
            Raise(BeforeUpdate);
            // Scripts get Update in the order they were added to the behaviours list; Unity
            // instead follows the project's script execution order and leaves the order of other
            // scripts unspecified.
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabledSent && !b.m_destroyed) Send(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished) continue;
                if (co.owner.m_destroyed) Stop(co);
                else if (Ready(co)) Advance(co);
            }
            Raise(AfterUpdate);
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabledSent && !b.m_destroyed) Send(b, "LateUpdate");
            GuiLabels.Clear();
            // OnGUI goes out once per frame in this stub, while Unity may call it several times in
            // one frame, once for each GUI event such as layout and repaint.
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabledSent && !b.m_destroyed) Send(b, "OnGUI");
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Time.Advance();
        }

        public static void Focus(bool focus)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.enabledSent && !b.m_destroyed) Send(b, "OnApplicationFocus", focus);
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here and nothing is disabled or destroyed, while
            // Unity's player, when quitting, goes on to send OnDisable and OnDestroy to the
            // scene's scripts.
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.m_destroyed) Send(b, "OnApplicationQuit");
        }

        static void Raise(Action e)
        {
            try { e?.Invoke(); }
            catch (Exception ex) { LogException(ex); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Print(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---- messages ----

        // A method of this name on the class or its bases (private too) that takes no argument, or one when an argument is given.
        internal static MethodInfo FindMessage(Type type, string name, object arg = null)
        {
            return messageCache.GetOrAdd((type, name), key =>
            {
                MethodInfo one = null;
                for (Type t = key.Item1; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != key.Item2 || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == 0) return m;
                        if (n == 1 && one == null) one = m;
                    }
                }
                return one;
            });
        }

        internal static void Send(Object target, string message, object arg = null)
        {
            MethodInfo m = FindMessage(target.GetType(), message);
            if (m != null) Call(target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        // Invokes a message as Unity does: an exception is logged and play goes on; a returned IEnumerator runs as a coroutine.
        internal static object Call(Object target, MethodInfo m, object[] args, bool startRoutine = true)
        {
            object result;
            try { result = m.Invoke(target, args); }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
            if (startRoutine && result is IEnumerator routine && target is MonoBehaviour mb) StartRoutine(mb, routine, null);
            return result;
        }

        // ---- life cycle ----

        internal static void Wake(Behaviour b)
        {
            GameObject go = b.m_gameObject;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.m_enabled && !b.enabledSent && !b.m_destroyed && go.activeInHierarchy) SendEnable(b);
        }

        internal static void SendEnable(Behaviour b)
        {
            b.enabledSent = true;
            Send(b, "OnEnable");
        }

        internal static void SendDisable(Behaviour b)
        {
            b.enabledSent = false;
            Send(b, "OnDisable");
        }

        // The object has just become active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.m_destroyed && go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_active && go.activeInHierarchy) Activate(child.gameObject);
        }

        // The object has just become inactive in the hierarchy.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enabledSent) SendDisable(b);
                if (c is MonoBehaviour mb) StopRoutines(mb, co => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_active) Deactivate(child.gameObject);
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj)
        {
            if (obj == null || pendingDestroy.Contains(obj)) return;
            if (obj is Transform t)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Unhook(b);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                go.transform.m_parent?.children.Remove(go.transform);
                foreach (GameObject g in tree)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.components) c.m_destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform t)
            {
                DestroyLater(t);
            }
            else if (obj is Behaviour b)
            {
                Unhook(b);
                if (b.awoken) Send(b, "OnDestroy");
                b.m_gameObject.components.Remove(b);
                b.m_destroyed = true;
            }
            else if (obj is Component c)
            {
                c.m_gameObject.components.Remove(c);
                c.m_destroyed = true;
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    Send(obj, "OnDisable");
                    Send(obj, "OnDestroy");
                }
                obj.m_destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
        }

        static void Unhook(Behaviour b)
        {
            if (b.enabledSent) SendDisable(b);
            if (b is MonoBehaviour mb) StopRoutines(mb, co => true);
            behaviours.Remove(b);
        }

        // ---- coroutines ----

        internal static bool CanStartOn(MonoBehaviour mb)
        {
            if (mb.m_gameObject.activeInHierarchy) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
            return false;
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!CanStartOn(mb)) return null;
            Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)mb && !co.finished && co.parent == null && match(co)) Stop(co);
        }

        static void Stop(Coroutine co)
        {
            co.finished = true;
            coroutines.Remove(co);
            if (co.wait is Coroutine child && child.parent == co) Stop(child);
        }

        static bool Ready(Coroutine co)
        {
            if (co.wait is Coroutine) return false;
            if (Time.frameCount <= co.waitFrame) return false;
            if (co.wait is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
            if (co.wait is AsyncOperation op) return op.isDone;
            return true;
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    more = false;
                }
                if (co.finished) return;
                if (!more)
                {
                    Finish(co);
                    return;
                }
                object y = co.routine.Current;
                co.wait = y;
                co.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.m_Seconds;
                else if (y is Coroutine c)
                {
                    if (c.finished) continue;
                }
                else if (y is IEnumerator nested)
                {
                    Coroutine child = new Coroutine { owner = co.owner, routine = nested };
                    coroutines.Add(child);
                    Advance(child);
                    if (child.finished) continue;
                    child.parent = co;
                    co.wait = child;
                }
                return;
            }
        }

        // A routine ran to its end: whoever waits on it goes on in the same frame.
        static void Finish(Coroutine co)
        {
            co.finished = true;
            coroutines.Remove(co);
            foreach (Coroutine waiter in coroutines.ToArray())
                if (!waiter.finished && waiter.wait == co) Advance(waiter);
        }
    }
}
