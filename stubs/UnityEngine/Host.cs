// Stand-in for the Unity engine: the host's side and the frame loop. The host registers each scene
// by name, in build order, with the code that builds its objects, loads one, runs frames, and
// presses keys. A frame runs as Unity runs one: Start once for newly enabled behaviours, then a
// fixed step (FixedUpdate, bodies, triggers), Update, coroutines, and at its end the destroyed
// objects go and a requested scene loads. One frame is one fixed step of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double until;
            public int frame;
        }

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static bool building;
        static int frame, pendingScene = -1;
        internal static int sceneIndex = -1;
        internal static AsyncOperation loading;
        internal static double clock;

        /// <summary>The name of the loaded scene.</summary>
        public static string scene => sceneIndex < 0 ? null : scenes[sceneIndex].name;

        public static void Register(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads the scene now, as the host does at start.</summary>
        public static void Load(string name) => Switch(IndexOf(name));

        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Frame();
        }

        /// <summary>Runs frames until done() holds, for at most the given seconds; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !done(); i--) Frame();
            return done();
        }

        public static void Frame()
        {
            frame++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                    if (!body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;
                Triggers();
            }
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.steps.Current is WaitForSeconds ? clock >= r.until - 1e-6 : r.steps.Current is AsyncOperation op ? op.isDone : frame > r.frame) Step(r);
            }
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (loading != null && loading.allowSceneActivation)
            {
                if (loading.progress >= 1)
                {
                    loading.isDone = true;
                    pendingScene = loading.sceneIndex;
                }
                else loading.progress = Math.Min(1, loading.progress + 0.25f);
            }
            if (pendingScene >= 0) Switch(pendingScene);
        }

        /// <summary>The behaviours on active objects, as they stand now.</summary>
        static MonoBehaviour[] Live() => Object.FindObjectsOfType<MonoBehaviour>();

        static bool Runs(MonoBehaviour mb) => mb.enabled && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && Runs(mb)) Call(mb, message);
        }

        /// <summary>OnTriggerEnter goes to both objects when two boxes begin to overlap and one is a trigger.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                Send(a, b);
                Send(b, a);
            }
            touching = now;
        }

        /// <summary>As in Unity, trigger messages reach disabled behaviours too.</summary>
        static void Send(Collider to, Collider other)
        {
            if (to.gameObject.activeInHierarchy)
                foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(mb, "OnTriggerEnter", other);
        }

        internal static int IndexOf(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            return index >= 0 ? index : throw new ArgumentException("No scene registered as " + name);
        }

        internal static void LoadAtEndOfFrame(int index) => pendingScene = index;

        static void Switch(int index)
        {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            loading = null;
            pendingScene = -1;
            sceneIndex = index;
            Console.WriteLine("Scene " + scenes[index].name);
            // Fields are set while the scene is built; Awake runs once it stands, as after Unity's load.
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList()) Activated(g);
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Awake for behaviours coming alive under the object, OnEnable for those waking again.</summary>
        internal static void Activated(GameObject g)
        {
            if (building) return;
            foreach (Transform t in g.transform.Tree().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Call(mb, "OnEnable");
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void Destroy(Object o) => doomed.Add(o);

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.Tree().ToList())
                {
                    t.gameObject.destroyed = true;
                    GameObject.all.Remove(t.gameObject);
                }
                g.transform.SetParent(null);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void StartCoroutine(MonoBehaviour mb, string name)
        {
            if (Call(mb, name) is IEnumerator steps) Step(new Routine { owner = mb, steps = steps });
        }

        static void Step(Routine r)
        {
            bool more = false;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Report(r.owner, "coroutine", e); }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.steps.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
            if (!routines.Contains(r)) routines.Add(r);
        }

        /// <summary>Calls the method of that exact name, if the behaviour has one; as Unity does, an
        /// exception is reported and play goes on.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                methods[(mb.GetType(), name)] = method;
            }
            try { return method?.Invoke(mb, method.GetParameters().Length == args.Length ? args : null); }
            catch (TargetInvocationException e) { Report(mb, name, e.InnerException); }
            return null;
        }

        static void Report(MonoBehaviour mb, string where, Exception e) =>
            Console.Error.WriteLine($"{e.GetType().Name} in {mb.GetType().Name}.{where} ({mb.name}): {e.Message}");
    }
}
