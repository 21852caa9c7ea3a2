// Stand-in for the Unity engine, written for this project; not Unity's code.
// The host's side of the engine: scene registry and loading, the frame loop with its messages,
// coroutines, trigger contacts, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool building, loaded, inFrame;
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        static Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static int pendingLoad = -1;
        internal static Scene activeScene = new Scene { buildIndex = -1 };
        static List<Contact> contacts = new List<Contact>();
        static double fixedTime;
        static int frameCount;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Contact { public Collider trigger, other; public bool inside, leaving; }

        /// <summary>Forgets every object, scene, load and setting: a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); contacts.Clear(); asyncLoads.Clear();
            sceneNames.Clear(); sceneBuilders.Clear();
            building = loaded = inFrame = false;
            pendingLoad = -1; activeScene = new Scene { buildIndex = -1 }; fixedTime = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
            AudioListener.volume = 1; AudioListener.pause = false;
            Input.axes.Clear(); Input.touches = new Touch[0];
            QualitySettings.SetQualityLevel(QualitySettings.defaultLevel);
            PlayerPrefs.DeleteAll();
            Advertisements.Advertisement.initialized = false;
        }

        /// <summary>Registers a scene under its build index and name; build makes its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            sceneNames[buildIndex] = name;
            sceneBuilders[buildIndex] = build;
        }

        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, string> s in sceneNames) if (s.Value == name) return s.Key;
            throw new ArgumentException("Scene '" + name + "' is not registered");
        }

        internal static void Register(GameObject go)
        {
            if (loaded) objects.Add(go); else go.isAsset = true;
        }

        internal static void LoadNow(int buildIndex)
        {
            loaded = true;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.dontDestroy) Kill(go);
            activeScene = new Scene { buildIndex = buildIndex, name = sceneNames[buildIndex] };
            Console.WriteLine("scene opened: " + activeScene.name);
            building = true;
            int first = objects.Count;
            try { sceneBuilders[buildIndex](); }
            finally { building = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.transform.parent is null && go.activeInHierarchy) AwakeTree(go);
        }

        /// <summary>Awake on every behaviour not yet awoken in an active object and its active children; their sources that play on awake start.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && !m.awoken && !m.destroyed)
                {
                    m.awoken = true;
                    // Only Awake is sent here; Unity sends OnEnable right after each Awake, and
                    // nothing here does.
                    Send(m, "Awake");
                }
                else if (c is AudioSource a && a.playOnAwake && !a.isPlaying) a.Play();
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        /// <summary>Start on every awoken, enabled behaviour that hasn't had it: at each frame, and before the host hands on input.</summary>
        public static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour m in Behaviours(false))
                    if (m.awoken && !m.started && m.enabled)
                    {
                        m.started = true;
                        again = true;
                        Send(m, "Start");
                    }
            }
        }

        static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour m && m.enabled && (m.started || !startedOnly)) list.Add(m);
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in Behaviours(true))
                if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
        }

        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == message && mi.GetParameters().Length == args.Length) { method = mi; break; }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException, type.Name + "." + message); }
        }

        /// <summary>Runs the player's input (a tap, a pointer event, a changed value) as the event system would.</summary>
        public static void Deliver(Action input)
        {
            try { input(); }
            catch (Exception e) { Log(e, e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name); }
        }

        // As in Unity, an exception in a script is logged and the game goes on.
        static void Log(Exception e, string where)
        {
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + where + ")");
        }

        /// <summary>One frame of the given length in seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            frameCount++;
            RunStarts();
            if (!AudioListener.pause)
                foreach (AudioSource a in Object.FindObjectsOfType<AudioSource>()) a.Advance(seconds);
            fixedTime += seconds * Time.timeScale;
            // Fixed steps of 0.02 s repeat until the scaled time is used up, with no cap: a 1 s
            // frame at timeScale 1 runs 50 FixedUpdates, whereas Unity stops at its maximum
            // allowed timestep (a third of a second by default).
            while (fixedTime >= 0.02 - 1e-6)
            {
                fixedTime -= 0.02;
                Time.deltaTime = 0.02f;
                Broadcast("FixedUpdate");
                Triggers();
                RunStarts();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.frame == frameCount) continue;
                c.wait -= Time.deltaTime;
                if (c.wait <= 1e-6) { coroutines.Remove(c); Advance(c); }
            }
            Broadcast("LateUpdate");
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            inFrame = false;
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
            else if (asyncLoads.Count > 0)
            {
                AsyncOperation op = asyncLoads[0];
                // One frame lifts progress to 0.9 and the next opens the scene, whatever its size;
                // in Unity progress climbs as the load works.
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    asyncLoads.RemoveAt(0);
                    op.progress = 1;
                    LoadNow(op.buildIndex);
                }
            }
        }

        internal static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) return;
            // Any yield other than WaitForSeconds, including a nested coroutine or
            // WaitForFixedUpdate, only waits until the next frame here, unlike Unity, which waits
            // for the nested coroutine or the next fixed step.
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            c.frame = frameCount;
            coroutines.Add(c);
        }

        /// <summary>The collider other is now inside trigger, until Leave.</summary>
        public static void Enter(Collider other, Collider trigger)
        {
            contacts.Add(new Contact { trigger = trigger, other = other });
        }

        /// <summary>The collider other leaves every trigger it is in.</summary>
        public static void Leave(Collider other)
        {
            foreach (Contact c in contacts) if (c.other == other) c.leaving = true;
        }

        static void Triggers()
        {
            foreach (Contact c in contacts.ToArray())
            {
                bool live = !c.trigger.destroyed && !c.other.destroyed && c.trigger.gameObject.activeInHierarchy && c.other.gameObject.activeInHierarchy;
                if (c.leaving || !live)
                {
                    if (c.inside && live) Touch(c, "OnTriggerExit");
                    c.inside = false;
                    if (c.leaving || c.trigger.destroyed || c.other.destroyed) contacts.Remove(c);
                    continue;
                }
                Touch(c, c.inside ? "OnTriggerStay" : "OnTriggerEnter");
                c.inside = true;
            }
        }

        // Trigger messages reach disabled behaviours too, on both objects.
        static void Touch(Contact c, string message)
        {
            foreach (Component comp in c.trigger.gameObject.components.ToArray())
                if (comp is MonoBehaviour m) Send(m, message, c.other);
            foreach (Component comp in c.other.gameObject.components.ToArray())
                if (comp is MonoBehaviour m) Send(m, message, c.trigger);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
                Kill(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            // Destruction here sends no OnDisable or OnDestroy, which Unity sends to the
            // behaviours of a destroyed object.
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> made = new List<GameObject>();
            MakeCopies(source, map, made);
            foreach (KeyValuePair<object, object> pair in map) CopyFields(pair.Key, pair.Value, map);
            GameObject root = (GameObject)map[source];
            root.transform.parentTransform = null;
            if (!(parent is null)) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            root.name = source.name + "(Clone)";
            root.dontDestroy = false;
            foreach (GameObject go in made)
            {
                go.destroyed = go.isAsset = false;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) m.awoken = m.started = false;
                Register(go);
            }
            if (!building) AwakeTree(root);
            return (T)map[original];
        }

        static void MakeCopies(GameObject go, Dictionary<object, object> map, List<GameObject> made)
        {
            GameObject copy = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            map[go] = copy;
            made.Add(copy);
            foreach (Component c in go.components)
                map[c] = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
            foreach (Transform child in go.transform.children) MakeCopies(child.gameObject, map, made);
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied here, private and non-serialized ones too, unlike
            // Unity's Instantiate, which copies only serialized fields and leaves the rest at
            // their initial values.
            for (Type t = from.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // References inside the copied hierarchy point at the copies; lists and arrays are new;
        // events start with no listeners; assets and everything else are shared.
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object copy)) return copy;
            // A UnityEvent copy starts with no listeners here, while Unity's Instantiate keeps the
            // persistent listeners set in the Inspector.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                Array a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) l.Add(CopyValue(item, map));
                return l;
            }
            if (value is IDictionary dict)
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) d[e.Key] = e.Value;
                return d;
            }
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a plain field that anything can set, where Unity's is a read-only property.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public class AsyncOperation
    {
        internal int buildIndex;
        /// <summary>
        /// progress is writable here and read-only in Unity.
        /// </summary>
        public float progress;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.activeScene; }

        // Inside a frame the load happens at the frame's end, as in Unity.
        public static void LoadScene(int sceneBuildIndex)
        {
            // Outside a frame the scene is built at once, before LoadScene returns; Unity never
            // loads it before the next frame.
            if (Engine.inFrame) Engine.pendingLoad = sceneBuildIndex;
            else Engine.LoadNow(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation { buildIndex = sceneBuildIndex };
            Engine.asyncLoads.Add(op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.SceneIndex(sceneName)); }
    }
}
