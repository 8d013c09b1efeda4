// Stand-in for the Unity player loop (not a Unity API): the host and the tests register scenes, prefabs
// and layer names here, load a scene and run frames. Each frame sends the MonoBehaviour messages in
// Unity's order (Start, FixedUpdate, Update, then due Invokes and coroutines), ends destroys and loads
// scenes. Exceptions thrown by scripts are logged (Debug.errors) and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineDriver
    {
        public const float FrameTime = 1f / 30f;

        // Layer names of the project's settings, by index.
        public static string[] layers = NewLayers();
        public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string prefsFile;
        internal static int building;
        internal static int buildingAsset;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Queue<string[]> javaMessages = new Queue<string[]>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static float fixedTime;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        static string[] NewLayers()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        // Forgets every object, scene, prefab, setting and clock: a new start of the player.
        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            destroys.Clear();
            javaMessages.Clear();
            scenes.Clear();
            prefabBuilders.Clear();
            prefabs.Clear();
            layers = NewLayers();
            building = 0;
            buildingAsset = 0;
            fixedTime = 0;
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Input.held.Clear();
            Input.EndFrame();
            Input.mouseHeld = false;
            prefsFile = null;
            PlayerPrefs.values = new Dictionary<string, string>();
            Debug.logs.Clear();
            Debug.errors.Clear();
            Application.isQuitting = false;
        }

        // PlayerPrefs are read from and saved to this file (null: memory only).
        public static string PrefsFile
        {
            get { return prefsFile; }
            set
            {
                prefsFile = value;
                if (!string.IsNullOrEmpty(value))
                    PlayerPrefs.Load(value);
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string name, Func<GameObject> build)
        {
            prefabBuilders[name] = build;
            prefabs.Remove(name);
        }

        // Builds a scene at once (the player's first scene), then wakes its objects.
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' is not registered");
                return;
            }
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keepOnLoad)
                    DestroyNow(go);
            }
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in roots.ToArray())
                RefreshActivation(go);
        }

        // A message from the phone's Java side (UnityPlayer.UnitySendMessage), delivered next frame.
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            javaMessages.Enqueue(new[] { objectName, methodName, message });
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Application.isQuitting; i++)
                Frame(FrameTime);
        }

        // Runs frames of 1/30 s until the given game time (unscaled) has passed.
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2;
            while (Time.unscaledTime < end && !Application.isQuitting)
                Frame(FrameTime);
        }

        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;

            while (javaMessages.Count > 0)
            {
                string[] m = javaMessages.Dequeue();
                GameObject target = GameObject.Find(m[0]);
                if (target != null)
                    target.SendMessage(m[1], m[2]);
            }

            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.isOn)
                {
                    b.started = true;
                    CallMessage(b, "Start");
                }
            }

            float frameDelta = Time.deltaTime;
            fixedTime += frameDelta;
            Component[] physics = null;
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Live())
                {
                    if (b.started && b.isOn)
                        CallMessage(b, "FixedUpdate");
                }
                // Only Rigidbody and BoxCollider components take part in this stub's physics step;
                // other collider shapes, which Unity's physics also handles, are left out.
                physics = physics ?? AllComponents().Where(c => c is Rigidbody || c is BoxCollider).ToArray();
                foreach (Component c in physics)
                {
                    var body = c as Rigidbody;
                    if (body != null && !body.destroyed && body.gameObject.activeInHierarchy)
                        body.transform.position += body.velocity * Time.fixedDeltaTime;
                }
                Triggers.Step(physics.Where(c => !c.destroyed));
            }
            Time.deltaTime = frameDelta;

            foreach (MonoBehaviour b in Live())
            {
                if (b.started && b.isOn)
                    CallMessage(b, "Update");
            }

            // LateUpdate is never sent in this stub; Unity sends it to enabled scripts after
            // Update on every frame.
            RunInvokes();
            RunCoroutines();
            Input.EndFrame();
            RunDestroys();
            RunLoads();
        }

        public static void Quit()
        {
            if (Application.isQuitting)
                return;
            foreach (MonoBehaviour b in Live())
                CallMessage(b, "OnApplicationQuit");
            // Quitting here only stops further frames: no OnDisable or OnDestroy follows, as it
            // does when Unity's player shuts down.
            Application.isQuitting = true;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.ToArray().Where(b => !b.destroyed);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
                roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void Register(MonoBehaviour b)
        {
            if (!b.gameObject.isAsset)
                behaviours.Add(b);
        }

        // Every object of the scene and of those kept on load, depth first.
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in Tree(root))
                    yield return go;
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
            {
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
            }
        }

        internal static IEnumerable<Component> AllComponents()
        {
            return AllObjects().SelectMany(go => go.components.ToArray()).Where(c => !c.destroyed);
        }

        // Sends Awake, OnEnable and OnDisable as the object's (and its children's) activation requires.
        internal static void RefreshActivation(GameObject go, bool subtree = true)
        {
            if (building > 0 || go.isAsset || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || b.destroyed)
                    continue;
                if (go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    CallMessage(b, "Awake");
                }
                bool on = go.activeInHierarchy && b.enabledFlag && !b.destroyed;
                if (on && !b.isOn)
                {
                    b.isOn = true;
                    CallMessage(b, "OnEnable");
                }
                else if (!on && b.isOn)
                {
                    b.isOn = false;
                    CallMessage(b, "OnDisable");
                }
                if (!go.activeInHierarchy)
                    StopCoroutines(b);
            }
            if (subtree)
            {
                foreach (Transform child in go.transform)
                    RefreshActivation(child.gameObject);
            }
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (!methodCache.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                }
                found = list.ToArray();
                methodCache[key] = found;
            }
            return found;
        }

        // Calls a method by name on a script, as the inspector's event wiring does.
        public static void Invoke(MonoBehaviour b, string name)
        {
            CallMethod(b, name, null, false);
        }

        static void CallMessage(MonoBehaviour b, string name)
        {
            CallMethod(b, name, null, false);
        }

        // Calls the named method (private too) as SendMessage does; returns what it returned.
        internal static object CallMethod(MonoBehaviour b, string name, object value, bool hasValue)
        {
            MethodInfo[] methods = Methods(b.GetType(), name);
            MethodInfo chosen = null;
            object[] args = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (hasValue && ps.Length == 1)
                {
                    object converted;
                    if (Convert(value, ps[0].ParameterType, out converted))
                    {
                        chosen = m;
                        args = new[] { converted };
                        break;
                    }
                }
                else if (ps.Length == 0 && chosen == null)
                {
                    chosen = m;
                    args = new object[0];
                    if (!hasValue)
                        break;
                }
            }
            if (chosen == null)
                return null;
            try
            {
                return chosen.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static bool Convert(object value, Type type, out object converted)
        {
            converted = value;
            if (value == null)
                return !type.IsValueType;
            if (type.IsInstanceOfType(value))
                return true;
            if (value is IConvertible && (type.IsPrimitive || type == typeof(string)))
            {
                converted = System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            if (!go.activeInHierarchy)
                return;
            // A name that no script on the object answers is ignored here; Unity's SendMessage,
            // which requires a receiver by default, logs an error.
            foreach (Component c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                    CallMethod(b, name, value, hasValue);
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = b, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Any(i => i.target == (object)b && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.OrderBy(x => x.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time)
                    continue;
                if (i.target.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.rate < 0)
                {
                    invokes.Remove(i);
                    CallMethod(i.target, i.method, null, false);
                    continue;
                }
                // a repeating call catches up with the frame's time, as Unity's does
                for (int n = 0; n < 1000 && i.due <= Time.time && invokes.Contains(i) && !i.target.destroyed; n++)
                {
                    i.due += Math.Max(i.rate, 0.001f);
                    CallMethod(i.target, i.method, null, false);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = b };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)b)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                    co.stack.Clear();
                }
                if (!moved)
                {
                    if (co.stack.Count > 0)
                        co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        coroutines.Remove(co);
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    co.stack.Push((IEnumerator)current);
                    continue;
                }
                co.waitingOn = current;
                co.resumeFrame = Time.frameCount + 1;
                if (current is WaitForSeconds)
                    co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                // Any other yielded object, WaitForEndOfFrame and WaitForFixedUpdate among them,
                // resumes on the next frame after Update here; Unity resumes those at the end of
                // the same frame and after a physics step.
                object w = co.waitingOn;
                bool ready;
                if (w is WaitForSeconds)
                    ready = Time.time >= co.resumeAt;
                else if (w is AsyncOperation)
                    ready = ((AsyncOperation)w).isDone;
                else if (w is Coroutine)
                    ready = ((Coroutine)w).done;
                else
                    ready = Time.frameCount >= co.resumeFrame;
                if (ready)
                    Step(co);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    if (!d.Key.destroyed)
                        DestroyNow(d.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (GameObject g in Tree(go).Reverse().ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                        DestroyComponent(c);
                    g.destroyed = true;
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && b.isOn)
            {
                b.isOn = false;
                CallMessage(b, "OnDisable");
            }
            // Only OnDisable is sent here; Unity also sends OnDestroy to a destroyed script that
            // was awoken.
            c.destroyed = true;
            if (b != null)
            {
                CancelInvoke(b, null);
                StopCoroutines(b);
            }
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { sceneName = name };
            loads.Add(op);
            return op;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    // Progress rises by a fixed 0.3 a frame and stops at 0.9; Unity's progress
                    // follows the actual loading, and it also holds at 0.9 while
                    // allowSceneActivation is false.
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    continue;
                }
                if (!op.allowSceneActivation)
                    continue;
                loads.Remove(op);
                LoadScene(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static GameObject LoadPrefab(string name)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(name, out prefab))
                return prefab;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(name, out build))
                return null;
            buildingAsset++;
            building++;
            try
            {
                prefab = build();
            }
            finally
            {
                building--;
                buildingAsset--;
            }
            prefabs[name] = prefab;
            return prefab;
        }
    }
}
