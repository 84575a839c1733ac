// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and its player loop, driven by the host through Host.Frame.
// Not the engine: no rendering, no physics simulation, no scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => o is object && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(original.activeSelf);
            return clone;
        }

        /// <summary>Destroys obj at the end of the frame that is t seconds away.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Destroying here only marks the object and calls no OnDisable or OnDestroy, unlike
            // Unity, which calls both before the object goes.
            Host.Schedule(t, null, "", () => obj.DestroyNow());
        }

        internal virtual void DestroyNow() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            // Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
            // behaviour that leaves the active hierarchy.
            if (!was && activeInHierarchy) Wake();
        }

        // Awake once, then OnEnable, for each behaviour of this object and its active children.
        void Wake()
        {
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Wake();
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => InChildren().OfType<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type) => InChildren().Where(type.IsInstanceOfType).ToArray();

        IEnumerable<Component> InChildren()
        {
            if (!activeInHierarchy) return Enumerable.Empty<Component>();
            return components.Concat(transform.children.SelectMany(t => t.gameObject.InChildren())).ToList();
        }

        /// <summary>
        /// A name with a slash is compared whole here, while Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) =>
            Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>Calls the method of that name on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method no behaviour has does nothing here, while Unity's default for SendMessage
            // logs an error when there is no receiver.
            foreach (var b in components.OfType<Behaviour>().ToList()) Host.Call(b, methodName, value);
        }

        // A copy made inactive, so that nothing wakes before the caller activates it.
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag, layer = layer };
            copy.activeSelf = false;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var c in components.Where(c => !(c is Transform))) copy.components.Add(c.CopyFor(copy));
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform).activeSelf = child.gameObject.activeSelf;
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components) c.destroyed = true;
            transform.SetParent(null);
            Host.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal virtual Component CopyFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        internal override void DestroyNow()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Setting enabled to false calls no OnDisable here, unlike Unity, which does.
                if (value && !was && awoken && gameObject.activeInHierarchy) Host.Call(this, "OnEnable");
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (isEnabled) Host.Call(this, "OnEnable");
        }

        internal override Component CopyFor(GameObject owner)
        {
            var b = (Behaviour)base.CopyFor(owner);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) =>
            Host.Schedule(time, this, methodName, () => Host.Call(this, methodName));

        public void CancelInvoke(string methodName) =>
            Host.timers.RemoveAll(t => t.owner == this && t.name == methodName);

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        public void StopCoroutine(IEnumerator routine) =>
            Host.timers.RemoveAll(t => t.owner == this && t.routine == routine);

        void Step(IEnumerator routine)
        {
            // Only destruction ends a coroutine here, whereas Unity also stops it when the object
            // is deactivated.
            if (!this || !routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            // Anything yielded other than WaitForSeconds, null included, waits zero seconds here.
            // So a coroutine started or stepped during Update resumes in that same frame's timer
            // pass, whereas Unity resumes it on the next frame.
            Host.Schedule(wait, this, "", () => Step(routine), routine);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion rotationInParent = Quaternion.identity;

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        public Quaternion localRotation
        {
            get => rotationInParent;
            set => rotationInParent = value.Normalized();
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value.Normalized();
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>Keeps the world pose, as the engine's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            var p = position;
            var r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            rotation = r;
            position = p;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(direction);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    /// <summary>
    /// The stand-in's player loop: the host builds a scene with GameObjects, then advances it one
    /// frame at a time.
    /// </summary>
    public static class Host
    {
        internal class Timer
        {
            internal double due;
            internal MonoBehaviour owner;
            internal string name;
            internal Action run;
            internal IEnumerator routine;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Seconds of frames run so far; a double, so that a sum of frames meets the delay it waits for.
        static double now;

        /// <summary>
        /// One frame of dt seconds: Start for behaviours not started yet, Update for each enabled
        /// behaviour of an active object, then the Invokes, coroutines and Destroys that are due.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            now += dt;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && b.enabled && b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Only Start and Update are called here. FixedUpdate and LateUpdate, which Unity also
            // calls, never run.
            foreach (var b in live)
                if (b.started && b.enabled && b && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var t in timers.Where(t => t.due <= now).OrderBy(t => t.due).ToList())
                if (timers.Remove(t) && (t.owner is null || t.owner)) t.run();
            Input.keysDown.Clear();
        }

        /// <summary>Runs frames of 1/60 s for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1f / 60);
        }

        /// <summary>Unloads everything: objects, timers, saved prefs and what was recorded.</summary>
        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            now = 0;
            PlayerPrefs.DeleteAll();
            Input.axes.Clear();
            Input.keysDown.Clear();
            Debug.logged.Clear();
            Application.openedURL = null;
            Application.quitAsked = false;
            SceneManagement.SceneManager.asked = null;
            QualitySettings.SetQualityLevel(0);
            AudioListener.volume = 1;
            Purchasing.Store.pays = false;
            Purchasing.Store.asked.Clear();
        }

        internal static void Schedule(float delay, MonoBehaviour owner, string name, Action run, IEnumerator routine = null) =>
            timers.Add(new Timer { due = now + delay, owner = owner, name = name, run = run, routine = routine });

        /// <summary>Calls a method by name, private ones too, as the engine finds its messages.</summary>
        internal static void Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name + args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
