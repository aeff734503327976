// Stand-in for the Unity player loop. The program that hosts the scripts registers scene builders
// and drives frames, input and pauses; Host runs the scripts' messages, coroutines, 2D trigger
// overlaps, animator clip keys and scene loads in the order Unity does, with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitFor;
            public float resumeAt;
            public int steppedFrame;
            public bool done;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<Coroutine, Routine> handles = new Dictionary<Coroutine, Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<long> contacts = new HashSet<long>();
        static readonly Dictionary<int, BoxCollider2D> colliders = new Dictionary<int, BoxCollider2D>();
        static List<Action> later = new List<Action>();
        static List<MonoBehaviour> building;
        static string pendingScene;
        static int loads;
        static AsyncOperation pendingOperation;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Loads a scene at once, as the player does with the first scene.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        /// <summary>
        /// Runs a builder as a scene load does: the scripts it adds wake once all are in place, so
        /// the references set after AddComponent are there in Awake.
        /// </summary>
        public static void Build(Action build)
        {
            if (building != null)
            {
                build();
                return;
            }
            building = new List<MonoBehaviour>();
            try
            {
                build();
            }
            finally
            {
                List<MonoBehaviour> added = building;
                building = null;
                foreach (MonoBehaviour script in added)
                {
                    if (!script.destroyed && script.gameObject.activeInHierarchy)
                        Awaken(script);
                }
            }
        }

        /// <summary>
        /// Ends every object and coroutine and starts the clock again, as a fresh launch; the
        /// SDK stand-ins start again too.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                    component.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            handles.Clear();
            contacts.Clear();
            colliders.Clear();
            later = new List<Action>();
            pendingScene = null;
            pendingOperation = null;
            quitRequested = false;
            Application.loadedLevelName = string.Empty;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
            Social.Relaunch();
            Advertisements.Advertisement.Relaunch();
            FB.Relaunch();
            Everyplay.Relaunch();
            LocalNotification.Relaunch();
        }

        public static void Run(float seconds, float frameTime)
        {
            for (float t = 0f; t < seconds - frameTime * 0.5f; t += frameTime)
                Frame(frameTime);
        }

        public static void Frame(float frameTime)
        {
            Frame(frameTime, null);
        }

        /// <summary>
        /// A frame that handles the input as a touch is handled: after the Start of every script
        /// active by then, before the Updates.
        /// </summary>
        public static void Frame(float frameTime, Action input)
        {
            Time.Advance(frameTime);
            Input.BeginFrame();
            List<Action> due = later;
            later = new List<Action>();

            List<MonoBehaviour> scripts = LiveScripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            if (input != null)
                Guard(input);
            // No FixedUpdate or LateUpdate is ever sent in this stub, unlike Unity, which calls
            // FixedUpdate on its fixed physics step and LateUpdate after every Update.
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Runs(script))
                    Call(script, "Update", null);
            }
            StepCoroutines(false);
            // Trigger overlaps are checked after Update and the first coroutine step, unlike
            // Unity, which sends trigger messages during its physics step before Update.
            Triggers();
            foreach (Animator animator in Live<Animator>())
            {
                if (animator.enabled && animator.gameObject.activeInHierarchy)
                    animator.Tick(Time.deltaTime);
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Runs(script))
                    Call(script, "OnGUI", null);
            }
            StepCoroutines(true);
            foreach (Action action in due)
                Guard(action);
            Input.EndFrame();
            LoadPending();
        }

        /// <summary>
        /// A touch that begins on the next frame.
        /// </summary>
        public static void Tap()
        {
            Input.Queue(new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
        }

        public static void Key(KeyCode key)
        {
            Input.QueueKey(key);
        }

        public static void MouseTo(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>
        /// An NGUI click: OnPress, then OnClick, sent to the object.
        /// </summary>
        public static void Click(GameObject target)
        {
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            // No OnPress(false) is sent before OnClick, unlike NGUI, which sends OnPress(false) on
            // release and then OnClick.
            target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The application going to the background (true) or coming back (false); PlayerPrefs are
        /// written on a pause, as the player does.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour script in LiveScripts())
            {
                if (script.awoken && script.gameObject.activeInHierarchy)
                    Call(script, "OnApplicationPause", paused);
            }
            if (paused)
                PlayerPrefs.Save();
        }

        /// <summary>
        /// An object by name, active or not, in Find's order.
        /// </summary>
        public static GameObject Named(string name)
        {
            return SearchOrder().FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// Runs an action at the end of the next frame.
        /// </summary>
        public static void Later(Action action)
        {
            later.Add(action);
        }

        // ---- objects and scripts ----

        internal static void Register(GameObject go)
        {
            go.load = loads;
            objects.Add(go);
        }

        /// <summary>
        /// What the current load made, then what earlier loads kept, the newest first.
        /// </summary>
        internal static IEnumerable<GameObject> SearchOrder()
        {
            return objects.Where(go => go.load == loads).Concat(objects.Where(go => go.load != loads).Reverse()).ToArray();
        }

        internal static void Added(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script == null)
                return;
            if (building != null)
                building.Add(script);
            else if (component.gameObject.activeInHierarchy)
                Awaken(script);
        }

        internal static void Activated(GameObject go)
        {
            if (building != null)
                return;
            foreach (MonoBehaviour script in ScriptsOf(go))
            {
                if (!script.gameObject.activeInHierarchy)
                    continue;
                if (!script.awoken)
                    Awaken(script);
                else if (script.enabled)
                    Call(script, "OnEnable", null);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour script in ScriptsOf(go))
            {
                if (script.awoken && script.enabled)
                    Call(script, "OnDisable", null);
                StopCoroutines(script, null);
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform)
                DestroyTree(child.gameObject);
            foreach (Component component in go.components.ToArray())
                DestroyComponent(component);
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
        }

        internal static void DestroyComponent(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && script.awoken)
            {
                if (script.enabled && script.gameObject.activeInHierarchy)
                    Call(script, "OnDisable", null);
                Call(script, "OnDestroy", null);
                StopCoroutines(script, null);
            }
            component.destroyed = true;
        }

        static void Awaken(MonoBehaviour script)
        {
            if (script.awoken)
                return;
            script.awoken = true;
            Call(script, "Awake", null);
            if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy)
                Call(script, "OnEnable", null);
        }

        static bool Runs(MonoBehaviour script)
        {
            return script.awoken && !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> LiveScripts()
        {
            return Live<MonoBehaviour>();
        }

        static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is T && !component.destroyed)
                        found.Add((T)component);
                }
            }
            return found;
        }

        static IEnumerable<MonoBehaviour> ScriptsOf(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour && !component.destroyed)
                    yield return (MonoBehaviour)component;
            }
            foreach (Transform child in go.transform)
            {
                foreach (MonoBehaviour script in ScriptsOf(child.gameObject))
                    yield return script;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo method;
            if (methods.TryGetValue(key, out method))
                return method;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[key] = method;
            return method;
        }

        /// <summary>
        /// Calls a message on a script if it has it; an exception is logged and the caller goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string name, object value)
        {
            MethodInfo method = FindMethod(script.GetType(), name);
            if (method == null)
                return false;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static object Invoke(MonoBehaviour script, string name, object value)
        {
            MethodInfo method = FindMethod(script.GetType(), name);
            if (method == null)
                throw new MissingMethodException(script.GetType().Name, name);
            return method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, name = name };
            r.stack.Push(routine);
            Coroutine handle = new Coroutine();
            handles[handle] = r;
            routines.Add(r);
            Step(r);
            return handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
            {
                if (r.owner == (object)owner && (name == null || r.name == name))
                    r.done = true;
            }
        }

        static void Step(Routine r)
        {
            r.steppedFrame = Time.frameCount;
            r.waitFor = null;
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.done = true;
                    break;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        r.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    r.stack.Push((IEnumerator)current);
                    continue;
                }
                r.waitFor = current;
                if (current is WaitForSeconds)
                    r.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                break;
            }
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            object w = r.waitFor;
            if (w is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || r.steppedFrame == Time.frameCount)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= r.resumeAt;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction)
                return !((CustomYieldInstruction)w).keepWaiting;
            if (w is Coroutine)
            {
                Routine inner;
                return !handles.TryGetValue((Coroutine)w, out inner) || inner.done;
            }
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    continue;
                if (Ready(r, endOfFrame))
                    Step(r);
            }
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            foreach (Coroutine handle in handles.Keys.ToArray())
            {
                if (handles[handle].done)
                    handles.Remove(handle);
            }
        }

        // ---- 2D triggers ----

        /// <summary>
        /// Boxes at position plus offset, size times scale, turned with the object (a quarter
        /// turn swaps width and height).
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 ca = a.transform.TransformPoint(a.offset), cb = b.transform.TransformPoint(b.offset);
            Vector3 ea = a.transform.rotation * Vector3.Scale(a.size, a.transform.lossyScale);
            Vector3 eb = b.transform.rotation * Vector3.Scale(b.size, b.transform.lossyScale);
            // The two boxes are compared as axis-aligned rectangles whose extents are the rotated
            // size vector, and boxes that only touch at an edge count as overlapping. Any turn
            // other than a quarter turn therefore gives other bounds than Unity's oriented boxes.
            return Math.Abs(ca.x - cb.x) * 2f <= Math.Abs(ea.x) + Math.Abs(eb.x)
                && Math.Abs(ca.y - cb.y) * 2f <= Math.Abs(ea.y) + Math.Abs(eb.y);
        }

        static void Triggers()
        {
            List<BoxCollider2D> live = Live<BoxCollider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // The code checks neither a Rigidbody2D nor whether either collider is a
                    // trigger, so any two enabled BoxCollider2D on different objects get enter and
                    // exit messages. Unity sends trigger messages only when a Rigidbody2D is
                    // involved and at least one collider is a trigger.
                    if (live[i].gameObject == live[j].gameObject || !Overlap(live[i], live[j]))
                        continue;
                    BoxCollider2D a = live[i].id < live[j].id ? live[i] : live[j];
                    BoxCollider2D b = a == live[i] ? live[j] : live[i];
                    long key = ((long)a.id << 32) | (uint)b.id;
                    colliders[a.id] = a;
                    colliders[b.id] = b;
                    now.Add(key);
                    if (contacts.Add(key))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            foreach (long key in contacts.Where(k => !now.Contains(k)).ToArray())
            {
                contacts.Remove(key);
                BoxCollider2D a = colliders[(int)(key >> 32)], b = colliders[(int)(uint)key];
                if (a.gameObject.activeInHierarchy)
                    a.gameObject.SendMessage("OnTriggerExit2D", b, SendMessageOptions.DontRequireReceiver);
                if (b.gameObject.activeInHierarchy)
                    b.gameObject.SendMessage("OnTriggerExit2D", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void LoadPending()
        {
            if (pendingScene == null)
                return;
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.kept && !go.destroyed && go.transform.parent == null)
                    DestroyTree(go);
            }
            loads++;
            Application.loadedLevelName = name;
            Debug.Log("Loaded scene " + name);
            Build(build);
            if (operation != null)
                operation.Finish();
        }
    }
}
