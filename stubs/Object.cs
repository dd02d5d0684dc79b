// Stand-in for Unity's Object, GameObject, Component, Transform and MonoBehaviour; not the real Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;
        public string name
        {
            get => this is Component c ? c.gameObject.objName : objName;
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, position, rotation, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, position, rotation, parent);
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, keep, assetFlag;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => assetFlag || (transform.parent != null && transform.parent.gameObject.IsAsset);
        internal bool Live => !destroyed && !IsAsset;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Engine.SyncTree(transform);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            bool rect = type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type);
            if (rect && components.Count > 0 && !(transform is RectTransform)) UseRectTransform();
            if (type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            Engine.Sync(c);
            return c;
        }

        void UseRectTransform()
        {
            Transform old = transform;
            var rect = new RectTransform { gameObject = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentT = old.parentT };
            rect.children.AddRange(old.children);
            foreach (Transform child in rect.children) child.parentT = rect;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
            components[0] = rect;
            Engine.components[Engine.components.IndexOf(old)] = rect;
            old.destroyed = true;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children) Collect(child, includeInactive, found);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && !o)) return c;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.Live && g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
            {
                if (c.destroyed) continue;
                // A component with no matching method is skipped silently, whereas Unity's default
                // SendMessage logs an error when nothing receives it.
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, args.Length) ?? Engine.FindMethod(c.GetType(), methodName, 0);
                if (m != null) Engine.Run(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : args));
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal bool awoken, onEnabled, started;
        internal virtual bool IsEnabled => true;

        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.Sync(this); }
        }
        internal override bool IsEnabled => enabledFlag;
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        internal Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        /// <summary>
        /// Only position and scale are applied, with no rotation, unlike Unity's TransformPoint;
        /// InverseTransformPoint and the position setter ignore rotation too.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            // World rotation adds Euler angles axis by axis, unlike Unity, which multiplies
            // quaternions; the two agree only for rotation about one axis.
            get => parentT == null ? localRotation : Quaternion.Euler(parentT.rotation.eulerAngles.x + localRotation.eulerAngles.x,
                parentT.rotation.eulerAngles.y + localRotation.eulerAngles.y, parentT.rotation.eulerAngles.z + localRotation.eulerAngles.z);
            set => localRotation = parentT == null ? value : Quaternion.Euler(value.eulerAngles.x - parentT.rotation.eulerAngles.x,
                value.eulerAngles.y - parentT.rotation.eulerAngles.y, value.eulerAngles.z - parentT.rotation.eulerAngles.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == parentT) return;
            Vector3 pos = position;
            Vector3 scale = lossyScale;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            // Keeping the world pose restores position and scale but leaves localRotation, so
            // under a rotated parent the world rotation changes, unlike Unity.
            if (worldPositionStays)
            {
                position = pos;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.SyncTree(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time) => invokes.Add(new Engine.Timer { method = methodName, due = Time.time + time });

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this };
            coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => c.routine == routine);
        public void StopAllCoroutines() => coroutines.Clear();
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float resumeAt;
        internal int stepFrame;

        internal void Step()
        {
            bool more = false;
            stepFrame = Engine.frame;
            Engine.Run(() => more = routine.MoveNext());
            if (!more) { owner.coroutines.Remove(this); return; }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// Only WaitForSeconds and ResourceRequest make a coroutine wait. Any other yielded value,
        /// a nested Coroutine included, counts as ready at once, whereas Unity waits for a yielded
        /// coroutine to finish.
        /// </summary>
        internal bool Ready => waitFor switch
        {
            WaitForSeconds _ => Time.time >= resumeAt,
            ResourceRequest r => r.isDone,
            _ => true
        };
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
