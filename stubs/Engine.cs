// Stand-in for Unity's player loop, Time, Debug and the object cloning; not the real Unity.
// Host is the entry point for the program that builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + message);
    }

    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        internal static void LoadScene(string name)
        {
            // The old scene is destroyed and the new one is built inside this call, whereas Unity
            // finishes a scene load only in the next frame.
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.Live && go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
            if (scenes.TryGetValue(name, out Action build)) Build(build);
            else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
        }

        public static void Build(Action build)
        {
            Engine.building++;
            try { build(); }
            finally { Engine.building--; }
            if (Engine.building == 0)
                for (int i = 0; i < Engine.components.Count; i++) Engine.Sync(Engine.components[i]);
        }

        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject go) go.assetFlag = true;
            assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        // runs a host call (a button's click) as the loop runs a message: what it throws is printed and the game goes on
        public static void Run(Action action) => Engine.Run(action);
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void Seconds(float s) => Frames((int)Math.Round(s * 60));

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects) go.destroyed = true;
            foreach (Component c in Engine.components) c.destroyed = true;
            Engine.objects.Clear();
            Engine.components.Clear();
            Engine.destroyQueue.Clear();
            Engine.fixedClock = 0;
            Engine.frame = 0;
            Physics2D.Reset();
            assets.Clear();
            scenes.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            AudioListener.volume = 1;
            Application.targetFrameRate = -1;
            Screen.SetResolution(1920, 1080, true);
            PlayerPrefs.loadedFrom = null;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.Live && g.name == name);
        public static IEnumerable<GameObject> Objects => Engine.objects.Where(g => g.Live).ToList();
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int building, frame;
        internal static float fixedClock;
        internal class Timer { public string method; public float due; }
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(all).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[(type, name, argc)] = found;
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + (at == null ? "" : " (" + at + ")"));
            }
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(mb.GetType(), message, 0); args = null; }
            if (m == null) return;
            Run(() =>
            {
                object result = m.Invoke(mb, args);
                if (message == "Start" && result is IEnumerator routine) mb.StartCoroutine(routine);
            });
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (!go.Live || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb.awoken) Send(mb, message, arg);
        }

        internal static void Sync(Component c)
        {
            GameObject go = c.gameObject;
            if (building > 0 || c.destroyed || !go.Live) return;
            var mb = c as MonoBehaviour;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                if (mb != null) Send(mb, "Awake");
            }
            if (mb != null && !go.activeInHierarchy) mb.coroutines.Clear();
            bool on = go.activeInHierarchy && c.IsEnabled && !c.destroyed;
            if (on == c.onEnabled) return;
            c.onEnabled = on;
            if (mb != null) Send(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void SyncTree(Transform t)
        {
            foreach (Component c in t.gameObject.components.ToArray()) Sync(c);
            foreach (Transform child in t.children.ToArray()) SyncTree(child);
        }

        static void ForEachRunning(string message)
        {
            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour mb && mb.started && mb.onEnabled && !mb.destroyed) Send(mb, message);
        }

        static void RunStarts()
        {
            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour mb && mb.onEnabled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        internal static void Frame()
        {
            frame++;
            // Every frame advances exactly 1/60 second before timeScale, whatever real time
            // passes, unlike Unity, where deltaTime follows the measured frame time.
            float dt = 1 / 60f, scaled = dt * Time.timeScale;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = scaled;
            Time.time += scaled;
            RunStarts();
            fixedClock += scaled;
            while (Time.fixedDeltaTime > 0 && fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachRunning("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.deltaTime = scaled;
                RunStarts();
            }
            // Only FixedUpdate and Update are sent each frame; LateUpdate is never called in this
            // loop, unlike Unity, which calls it after Update.
            ForEachRunning("Update");
            for (int i = 0; i < components.Count; i++)
            {
                if (!(components[i] is MonoBehaviour mb) || mb.destroyed) continue;
                foreach (Timer t in mb.invokes.ToArray())
                {
                    if (Time.time < t.due || !mb.invokes.Remove(t) || mb.destroyed) continue;
                    MethodInfo m = FindMethod(mb.GetType(), t.method, 0);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + t.method + " couldn't be called.");
                    else Run(() => m.Invoke(mb, null));
                }
            }
            for (int i = 0; i < components.Count; i++)
            {
                if (!(components[i] is MonoBehaviour mb) || mb.destroyed) continue;
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (co.stepFrame < frame && co.Ready && mb.coroutines.Contains(co) && !mb.destroyed) co.Step();
            }
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            Purge();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Component[] parts = go.GetComponentsInChildren<Component>(true);
                foreach (Component c in parts)
                    if (c.onEnabled) { c.onEnabled = false; if (c is MonoBehaviour mb) Send(mb, "OnDisable"); }
                foreach (Component c in parts)
                    if (c.awoken && c is MonoBehaviour mb) Send(mb, "OnDestroy");
                foreach (Component c in parts) { c.destroyed = true; c.gameObject.destroyed = true; }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c.onEnabled && c is MonoBehaviour mb) { c.onEnabled = false; Send(mb, "OnDisable"); }
                if (c.awoken && c is MonoBehaviour mb2) Send(mb2, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        internal static void Purge()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }
    }

    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            Engine.building++;
            try
            {
                root = CloneTree(source, parent, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent == null) root.transform.localPosition = source.transform.position;
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally { Engine.building--; }
            if (Engine.building == 0) Engine.SyncTree(root.transform);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
            if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
            map[src] = dst;
            map[src.transform] = dst.transform;
            Transform t = dst.transform, s = src.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (Component c in src.components.Skip(1).Where(c => !c.destroyed).ToArray()) map[c] = dst.AddComponent(c.GetType());
            foreach (Transform child in s.children.ToArray()) CloneTree(child.gameObject, t, map);
            return dst;
        }

        static readonly Type[] skipped = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (skipped.Contains(t)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                case IDictionary dict:
                    return Activator.CreateInstance(value.GetType(), dict);
                default:
                    return value;
            }
        }
    }
}
