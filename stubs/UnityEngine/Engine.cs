// Stand-in for Unity's player loop: the frame loop, object life callbacks, coroutines and invokes, driven by the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, double due)> s_delayedDestroys = new List<(Object, double)>();
        internal static readonly List<Animation> s_animations = new List<Animation>();
        internal static readonly List<Collider> s_colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_rigidbodies = new List<Rigidbody>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static double s_fixedAccum;

        internal class InvokeEntry { public MonoBehaviour owner; public string name; public double due; public float rate; }

        public static bool QuitRequested { get; internal set; }
        public static List<string> Log { get; } = new List<string>();
        public static List<string> GuiLabels { get; } = new List<string>();

        // Destroys every object at once (no callbacks) and clears time, input, the log and the loaded prefs.
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_delayedDestroys.Clear();
            s_animations.Clear(); s_colliders.Clear(); s_rigidbodies.Clear();
            Physics.s_contacts.Clear();
            s_fixedAccum = 0;
            Time.Reset();
            Input.Reset();
            Log.Clear();
            GuiLabels.Clear();
            QuitRequested = false;
            Resources.s_cache.Clear();
            PlayerPrefs.s_loadedPath = null;
            Random.Reseed();
            Social.Active = null;
        }

        // One frame: input, fixed physics steps, Start/Update, coroutines, invokes, animations, LateUpdate, OnGUI, due destroys.
        public static void Frame()
        {
            Time.NewFrame();
            Input.NewFrame();
            float fdt = Time.fixedDeltaTime;
            if (fdt > 0f)
            {
                s_fixedAccum += Time.deltaTime;
                for (int n = 0; s_fixedAccum >= fdt * 0.9999 && n < 50; n++)
                {
                    s_fixedAccum -= fdt;
                    Time.s_inFixed = true;
                    Physics.Step(fdt);
                    Time.s_inFixed = false;
                }
                if (s_fixedAccum > fdt) s_fixedAccum = 0;
            }
            MonoBehaviour[] mbs = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in mbs) EnsureStarted(mb);
            foreach (MonoBehaviour mb in mbs) if (EnsureStarted(mb)) Call(mb, "Update");
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.m_done && c.m_lastFrame != Time.frameCount && Ready(c)) Step(c);
            s_coroutines.RemoveAll(c => c.m_done);
            RunInvokes();
            foreach (Animation a in s_animations.ToArray()) if (!a.m_destroyed && a.enabled && a.gameObject.activeInHierarchy) a.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in mbs) if (mb.m_started && Live(mb)) Call(mb, "LateUpdate");
            GuiLabels.Clear();
            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            foreach (MonoBehaviour mb in mbs) if (mb.m_started && Live(mb)) Call(mb, "OnGUI");
            foreach (var d in s_delayedDestroys.ToArray())
                if (d.due <= Time.s_time) { s_delayedDestroys.Remove(d); Object.Destroy(d.obj); }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Tap() { Input.s_tapQueued = true; }
        public static void Back() { Input.s_backQueued = true; }

        // NGUI's click: OnClick to the object unless its collider is switched off.
        public static void Click(GameObject go)
        {
            if (go == null) return;
            Collider col = go.GetComponent<Collider>();
            if (col != null && !col.enabled) return;
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static bool EnsureStarted(MonoBehaviour mb)
        {
            if (!Live(mb) || !mb.m_awoken) return false;
            if (!mb.m_started)
            {
                mb.m_started = true;
                Call(mb, "Start");
            }
            return Live(mb);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
                if (e.due > Time.s_time) continue;
                if (e.rate > 0f) e.due += e.rate;
                else s_invokes.Remove(e);
                Call(e.owner, e.name);
            }
        }

        // ---- object life ----

        static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.m_children) list.Add(t.gameObject);
            return list;
        }

        // Runs a change and then OnEnable/OnDisable (and Awake) for every object whose activeInHierarchy it flipped.
        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> nodes = Subtree(root);
            bool[] before = nodes.Select(n => n.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].activeInHierarchy == before[i]) continue;
                foreach (Component c in nodes[i].m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    if (before[i]) { StopCoroutines(mb); Disabled(mb); }
                    else if (nodes[i].activeInHierarchy) Activated(mb);
                }
            }
        }

        internal static void Activated(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Disabled(MonoBehaviour mb)
        {
            if (!mb.m_onEnabled) return;
            mb.m_onEnabled = false;
            Call(mb, "OnDisable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                if (go.m_destroying) return;
                List<GameObject> nodes = Subtree(go);
                ChangeActive(go, () => go.m_destroying = true);
                foreach (GameObject n in nodes)
                    foreach (Component c in n.m_components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken) Call(mb, "OnDestroy");
                Transform p = go.transform.m_parent;
                if (p != null) p.m_children.Remove(go.transform);
                foreach (GameObject n in nodes)
                {
                    foreach (Component c in n.m_components.ToArray()) Forget(c);
                    n.m_destroyed = true;
                    s_objects.Remove(n);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component."); return; }
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
                {
                    StopCoroutines(mb);
                    Disabled(mb);
                    if (mb.m_awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.m_components.Remove(c);
                Forget(c);
            }
            else obj.m_destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb)
            {
                s_behaviours.Remove(mb);
                StopCoroutines(mb);
                s_invokes.RemoveAll(i => i.owner == mb);
            }
        }

        // ---- calling scripts by name ----

        // A method of that name on the type or its bases, private included; with an argument, the one-parameter form first.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            if (s_methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0))
                     ?? ms.FirstOrDefault(m => m.GetParameters().Skip(withArg ? 1 : 0).All(p => p.HasDefaultValue) && m.GetParameters().Length > 0)
                     ?? ms.FirstOrDefault(m => m.GetParameters().Length <= 1);
            }
            s_methods[(type, name, withArg)] = found;
            return found;
        }

        internal static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                if (i == 0 && value != null)
                    args[i] = pt.IsInstanceOfType(value) || !(value is IConvertible) ? value : Convert.ChangeType(value, pt);
                else args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
            }
            return args;
        }

        internal static object Invoke(object target, MethodInfo m, object value)
        {
            try { return m.Invoke(target, Args(m, value)); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
            return null;
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            Debug.LogError("Exception: " + e.GetType().Name + ": " + e.Message);
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null) return false;
            object r = Invoke(mb, m, null);
            // Any callback that returns an IEnumerator, Update included, starts as a coroutine
            // here, while Unity accepts coroutines only for some messages such as Start and
            // rejects a coroutine Update.
            if (r is IEnumerator e) StartCoroutine(mb, e, null);
            return true;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value != null);
            if (m == null) return false;
            object r = Invoke(mb, m, value);
            // Started under the method's name, as StartCoroutine(string) does, so StopCoroutine(name) ends it.
            if (r is IEnumerator e) StartCoroutine(mb, e, name);
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.m_destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner, m_name = name };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in s_coroutines) if (c.m_owner == mb) c.m_done = true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_wait)
            {
                case WaitForSeconds _: return Time.s_time >= c.m_resumeAt;
                case WWW w: return w.isDone;
                case Coroutine o: return o.m_done;
                default: return true;
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, its end resumes the outer one.
        static void Step(Coroutine c)
        {
            c.m_lastFrame = Time.frameCount;
            while (!c.m_done)
            {
                IEnumerator e = c.m_stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); c.m_done = true; return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) c.m_done = true;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_wait = y;
                if (y is WaitForSeconds w) c.m_resumeAt = Time.s_time + w.m_seconds;
                return;
            }
        }
    }
}
