// Stand-in for the Unity player loop (not a Unity API): builds scenes from builders that the example
// registers, wakes and starts behaviours, runs frames on scaled time (Update, coroutines, Invoke,
// plain box physics), loads scenes at the end of a frame, and collects what was logged or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>One frame: a fixed step of real time.</summary>
        public const float FrameTime = 1f / 30f;

        public static bool QuitRequested;
        public static readonly List<string> Messages = new List<string>();
        /// <summary>The last exception a script threw (Unity logs it and goes on).</summary>
        public static Exception LastException;

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading, makingPrefab;
        static int pendingLoad = -1, frame;

        public static int ActiveScene { get; private set; } = -1;
        public static string ActiveSceneName => ActiveScene < 0 ? "" : scenes[ActiveScene].name;
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => o).ToArray();

        public static void Log(string message) { Messages.Add(message); }

        /// <summary>Registers a scene's builder; build order is registration order.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Objects made inside are templates: outside any scene, never woken or updated.</summary>
        public static GameObject Prefab(Func<GameObject> make)
        {
            makingPrefab = true;
            try { return make(); }
            finally { makingPrefab = false; }
        }

        /// <summary>Forgets every object, scene, message and time: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyObject(go);
            objects.Clear();
            scenes.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            Messages.Clear();
            pendingLoad = ActiveScene = -1;
            QuitRequested = false;
            LastException = null;
            Time.timeScale = 1;
            Time.time = 0;
            Input.acceleration = Vector3.zero;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
                Step();
        }

        /// <summary>One frame: physics, Start, Update, coroutines, Invoke, then a requested scene load.</summary>
        public static void Step()
        {
            frame++;
            // deltaTime here is always FrameTime times timeScale, so every frame is the same
            // length; in Unity it follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Collisions are checked exactly once per frame, before Start and Update, and no
            // FixedUpdate is sent; Unity steps physics on its own fixed timestep, which may run
            // several times or not at all in one frame.
            Physics();
            foreach (Component c in Live().ToArray())
                if (c.awoken && !c.started && (!(c is Behaviour b) || b.enabled))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (Component c in Live().ToArray())
                if (c.started && c is Behaviour b && b.enabled && c && c.gameObject.activeInHierarchy)
                    Send(c, "Update");
            foreach (Coroutine routine in coroutines.ToArray())
                if (routine.resumeFrame <= frame && routine.resumeAt <= Time.time && coroutines.Contains(routine))
                    Advance(routine);
            foreach (var call in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (call.owner)
                    Call(() => FindMethod(call.owner.GetType(), call.method).Invoke(call.owner, null));
            }
            if (pendingLoad >= 0)
                Load();
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                throw new ArgumentException("Scene " + index + " is not in the build");
            pendingLoad = index;
        }

        static void Load()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyObject(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            ActiveScene = pendingLoad;
            pendingLoad = -1;
            loading = true;
            try { scenes[ActiveScene].build(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (go.activeInHierarchy)
                        Wake(c);
        }

        static IEnumerable<Component> Live() => objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components);

        internal static void Register(GameObject go)
        {
            if (makingPrefab)
                go.template = true;
            else
                objects.Add(go);
        }

        internal static void Wake(Component c)
        {
            if (loading || c.awoken || c.gameObject.template || !c)
                return;
            c.awoken = true;
            Send(c, "Awake");
        }

        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                WakeTree(child.gameObject);
        }

        internal static void DestroyObject(GameObject go)
        {
            if (!go)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyObject(child.gameObject);
            go.transform.parentTransform?.children.Remove(go.transform);
            // The object turns false and leaves the scene at once, with no OnDestroy message;
            // Unity delays destruction to the end of the frame and sends OnDestroy.
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            objects.Remove(go);
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            go.SetActiveQuietly(source.activeSelf);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones too, and leaves arrays and
                // lists shared with the source; Unity's Instantiate copies only serialized fields
                // and gives the clone its own arrays and lists.
                var copy = (Component)c.ShallowCopy();
                copy.ResetForClone(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Points the clones' fields that referred inside the original at the clone's own parts.</summary>
        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Component copy in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray())
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is Object o && map.TryGetValue(o, out Object mine))
                            f.SetValue(copy, mine);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message, args.Length);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[key] = m;
            }
            if (m != null)
                Call(() => m.Invoke(c, args));
        }

        /// <summary>Runs a script's code; an exception is logged and the frame goes on, as in Unity.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                LastException = e;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
            {
                coroutines.Remove(c);
                return;
            }
            bool more = false;
            Call(() => more = c.routine.MoveNext());
            if (!more)
                coroutines.Remove(c);
            else
            {
                c.resumeFrame = frame + 1;
                // Only WaitForSeconds delays resumption here; any other yielded value, including
                // another Coroutine, resumes next frame, whereas Unity waits for a yielded
                // Coroutine to finish.
                c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            }
        }

        internal static void StopCoroutines(Predicate<Coroutine> which) { coroutines.RemoveAll(which); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }


        /// <summary>
        /// An active, non-kinematic Rigidbody whose non-trigger box begins to overlap another active
        /// object's non-trigger box gets OnCollisionEnter. Nothing more.
        /// </summary>
        static void Physics()
        {
            var boxes = objects.Where(o => o && o.activeInHierarchy)
                .Select(o => (go: o, box: o.GetComponent<BoxCollider>()))
                .Where(x => x.box != null && x.box.enabled && !x.box.isTrigger).ToArray();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (var a in boxes)
            {
                Rigidbody body = a.go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic)
                    continue;
                foreach (var b in boxes)
                    if (b.go != a.go && Overlap(a.box, b.box))
                    {
                        now.Add((a.go, b.go));
                        if (!touching.Contains((a.go, b.go)))
                            foreach (Component c in a.go.components.ToArray())
                                if (c is MonoBehaviour)
                                    Send(c, "OnCollisionEnter", new Collision { gameObject = b.go });
                    }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            // Boxes are axis-aligned and centred on the transform's position, with size neither
            // scaled nor rotated; Unity's BoxCollider also applies its center, the transform's
            // scale and its rotation.
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }
    }
}
