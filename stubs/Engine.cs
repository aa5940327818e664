// Stand-in for the Unity engine's player loop: the frame clock, script messages, coroutines,
// Invoke, 2D triggers, scene loading and the log. The host (example/) drives it through the
// public members of Engine; nothing here is Unity's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds the objects of a scene by name; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>What Resources.Load hands out, by name.</summary>
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        /// <summary>Scene loads, blocks, music, sounds, screen changes, errors, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        internal static int frame;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static double Now => frame * 0.02;
        internal static void Write(string line) => Log.Add(line);

        /// <summary>An object outside the scene, as prefabs are: no messages reach it and Find does not see it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Press(params KeyCode[] keys) { foreach (var k in keys) if (Input.held.Add(k)) Input.down.Add(k); }
        public static void Release(params KeyCode[] keys) { foreach (var k in keys) Input.held.Remove(k); }

        /// <summary>Removes every object and pending call, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); tweens.Clear(); contacts.Clear();
            Assets.Clear(); Log.Clear(); Input.held.Clear(); Input.down.Clear();
            pendingScene = null;
            frame = 0;
        }

        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Step(); }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Step()
        {
            if (pendingScene != null) LoadPending();
            ForScripts(s => { if (s.awoken && !s.started) { s.started = true; Call(s, "Start", null); } });
            ForScripts(s => Call(s, "FixedUpdate", null));
            Triggers();
            ForScripts(s => Call(s, "Update", null));
            frame++;
            foreach (var co in Due(coroutines, c => c.due))
                if (!co.owner.destroyed && co.owner.gameObject.activeSelf) Advance(co.owner, co.routine);
            foreach (var inv in Due(invokes, i => i.due))
                if (!inv.owner.destroyed) Call(inv.owner, inv.method, null);
            tweens.RemoveAll(t => !t());
            foreach (var d in Due(destroys, d => d.due)) DestroyNow(d.target);
            Input.down.Clear();
        }

        /// <summary>Takes out the entries whose time has come.</summary>
        static List<T> Due<T>(List<T> entries, Func<T, double> due)
        {
            var ready = entries.Where(e => due(e) <= Now + 1e-6).ToList();
            entries.RemoveAll(ready.Contains);
            return ready;
        }

        static void LoadPending()
        {
            var scene = pendingScene;
            pendingScene = null;
            foreach (var o in objects.Where(o => !o.keep).ToList()) DestroyNow(o);
            Write("scene " + scene + " loaded");
            SceneBuilder?.Invoke(scene);
        }

        static void ForScripts(Action<MonoBehaviour> act)
        {
            foreach (var o in objects.ToArray())
                foreach (var c in o.components.ToArray())
                    if (c is MonoBehaviour s && s.enabled && !s.destroyed && o.activeSelf) act(s);
        }

        internal static void Enter(GameObject o)
        {
            o.inScene = true;
            objects.Add(o);
            if (o.activeSelf) Wake(o);
        }

        /// <summary>Awake (first time) and OnEnable for each script of an object that becomes active.</summary>
        internal static void Wake(GameObject o)
        {
            foreach (var c in o.components.ToArray()) if (c is MonoBehaviour s) Wake(s);
        }

        internal static void Wake(MonoBehaviour s)
        {
            if (!s.awoken) { s.awoken = true; Call(s, "Awake", null); }
            if (s.enabled && s.gameObject.activeSelf) Call(s, "OnEnable", null);
        }

        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)", false) { tag = original.tag, activeSelf = original.activeSelf };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                k.Created();
                copy.components.Add(k);
                if (k is Transform t) copy.transform = t;
            }
            copy.transform.parent = parent;
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            else copy.transform.localPosition = original.transform.localPosition;
            Enter(copy);
            return copy;
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!(target is null)) destroys.Add((target, Now + delay));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            var o = (GameObject)target;
            foreach (var s in o.components.OfType<MonoBehaviour>().ToArray()) if (s.awoken) Call(s, "OnDestroy", null);
            o.destroyed = true;
            foreach (var k in o.components) k.destroyed = true;
            objects.Remove(o);
            StopCoroutines(o);
        }

        internal static void StopCoroutines(GameObject o) => coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));

        internal static void StartCoroutine(MonoBehaviour owner, string method) =>
            Advance(owner, (IEnumerator)Find(owner.GetType(), method).Invoke(owner, null));

        static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Error(e); return; }
            if (more) coroutines.Add((owner, routine, Now + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime)));
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Now + delay));

        internal static void AddTween(Func<bool> tick) => tweens.Add(tick);

        /// <summary>Calls the method on every script of the object that has it. As GameObject.SendMessage
        /// (a receiver required), an inactive object receives nothing and no receiver is logged as an
        /// error. Returns whether one received it.</summary>
        internal static bool Send(GameObject o, string method, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (var c in o.components.ToArray())
                if (c is MonoBehaviour s && (o.activeSelf || !requireReceiver)) received |= Call(s, method, value);
            if (!received && requireReceiver) Write("error: SendMessage " + method + " has no receiver on " + o.name);
            return received;
        }

        /// <summary>What a finished dialogue block calls: the method on every object of the scene.</summary>
        public static void Broadcast(string method, object value)
        {
            bool received = false;
            foreach (var o in objects.ToArray()) if (!o.destroyed) received |= Send(o, method, value, false);
            if (!received) Write("error: SendMessage " + method + " has no receiver");
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's message by name, as Unity does: a method without a parameter is
        /// called without the value, and what it throws is logged and goes no further.</summary>
        static bool Call(MonoBehaviour s, string name, object value)
        {
            var m = Find(s.GetType(), name);
            if (m == null) return false;
            var p = m.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { value is IConvertible && !p[0].ParameterType.IsInstanceOfType(value) ? Convert.ChangeType(value, p[0].ParameterType) : value };
            try { m.Invoke(s, args); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
            return true;
        }

        /// <summary>An exception as an error line of the log.</summary>
        public static void Error(Exception e) => Write("error: " + e.GetType().Name + ": " + e.Message);

        static void Triggers()
        {
            var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var a = boxes[i]; var b = boxes[j];
                    if (!a.enabled || !b.enabled || a.destroyed || b.destroyed || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b, false);
                        Send(b.gameObject, "OnTriggerEnter2D", a, false);
                    }
                    if (!a.enabled || !b.enabled) continue;
                    Send(a.gameObject, "OnTriggerStay2D", b, false);
                    Send(b.gameObject, "OnTriggerStay2D", a, false);
                }
            contacts = now;
        }
    }
}
