// Stand-in for the Unity engine (UnityEngine), which can't be had here. It is not Unity: a plain host
// that lets the game's scripts run, with only the members they call, plus Engine, through which the
// host (example/) plays frames. Physics contacts are not simulated: the host sends them as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The host's part: lays out the scene that Application.LoadLevel asked for (a name or a number).</summary>
        public static Action<object> loadLevel;

        public static IEnumerable<Component> Components()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        /// <summary>Plays the given seconds in frames of FrameTime.</summary>
        public static void Play(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                Frame();
        }

        /// <summary>Ends every object, timer and pref, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList()) o.Kill();
            invokes.Clear();
            coroutines.Clear();
            now = 0;
            Time.timeScale = 1;
            PlayerPrefs.prefs.Clear();
            Application.levelAsked = null;
            Application.pending = false;
        }

        /// <summary>
        /// Awake runs at the start of the first frame in which the object is active. Unity calls it
        /// as soon as AddComponent or Instantiate creates the component.
        /// </summary>
        static void Frame()
        {
            var behaviours = Components().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => b.Live && b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.Live && b.enabled && b.started))
                Call(b, "Update");
            float dt = Time.deltaTime;
            now += dt;
            if (Time.timeScale > 0)
            {
                foreach (var i in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
                {
                    if (!invokes.Contains(i)) continue;
                    if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                    Call(i.owner, i.method);
                }
            }
            foreach (var c in coroutines.ToList()) c.Step();
            coroutines.RemoveAll(c => c.done);
            // Bodies move by their velocity alone: no gravity, drag or collisions, unlike a Unity
            // Rigidbody.
            foreach (var r in Components().OfType<Rigidbody>())
                r.transform.position += r.velocity * dt;
            if (Application.pending && loadLevel != null)
            {
                Application.pending = false;
                loadLevel(Application.levelAsked);
            }
        }

        /// <summary>Calls the named method, whatever its access, with the argument if it takes one; false when there is none.</summary>
        internal static bool Call(Component target, string method, object arg = null)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, target, method);
            }
            return true;
        }

        internal static void Report(Exception e, Component target, string method)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + method + ")");
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            if (parent != null) copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Fields that point inside the copied object point at the copies; each copy gets its own arrays and dictionaries.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : value;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            return value is IDictionary ? Activator.CreateInstance(value.GetType(), value) : value;
        }
    }

    class Invocation
    {
        internal MonoBehaviour owner;
        internal string method;
        internal double due;
        internal float repeat;
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal virtual void Kill() { destroyed = true; }

        /// <summary>
        /// The rotation argument is ignored, so the copy keeps the original's angles, whereas Unity
        /// applies the rotation. Only a GameObject can be passed here.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Clone((GameObject)original);
            copy.transform.position = position;
            return copy;
        }
        /// <summary>
        /// The object is killed at once and gets no OnDestroy. Unity delays destruction until after
        /// the current Update loop and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) obj.Kill();
        }
        /// <summary>
        /// Only a GameObject is accepted here; a component throws InvalidCastException. Unity
        /// accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Engine.Components().FirstOrDefault(type.IsInstanceOfType); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// This only sets the flag. Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Only an exact name matches. Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(c, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            foreach (var c in components.ToList()) c.Kill();
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        internal bool Live { get { return !destroyed && gameObject.activeInHierarchy; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Invocation { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        }

        /// <summary>Runs the routine at once up to its first yield; the frames run the rest.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        double wake = double.MinValue;
        Coroutine inner;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            while (!done && (inner == null || inner.done) && wake <= Engine.now + 1e-6)
            {
                bool more = false;
                try
                {
                    // Only destruction stops a coroutine here, so it keeps running while its
                    // object is inactive. Unity stops a coroutine when its object is deactivated.
                    more = !owner.destroyed && routine.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e, owner, "coroutine");
                }
                if (!more)
                {
                    done = true;
                    break;
                }
                inner = routine.Current as Coroutine;
                if (routine.Current is WaitForSeconds w) wake = Engine.now + w.seconds;
                else if (inner == null) break;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        /// <summary>Setting it keeps the world position and angles.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                var p = position;
                var e = eulerAngles;
                if (_parent != null) _parent.children.Remove(this);
                _parent = null;
                if (value != null) Attach(value);
                position = p;
                eulerAngles = e;
            }
        }
        public Vector3 position
        {
            // A child's position and angles are plain sums with its parent's. The parent's
            // rotation does not turn the child's offset as it does in Unity, and angles add
            // component by component.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles
        {
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }
        public Vector3 forward { get { return Rotate(new Vector3(0, 0, 1)); } }

        internal void Attach(Transform parent)
        {
            _parent = parent;
            parent.children.Add(this);
        }

        public void Translate(float x, float y, float z) { position += Rotate(new Vector3(x, y, z)); }

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            double toDegrees = 180 / Math.PI;
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2(d.x, d.z) * toDegrees), 0);
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        // Turns v by the world angles as Unity does: about z, then x, then y.
        internal Vector3 Rotate(Vector3 v)
        {
            var e = eulerAngles * (float)(Math.PI / 180);
            double x = v.x * Math.Cos(e.z) - v.y * Math.Sin(e.z), y = v.x * Math.Sin(e.z) + v.y * Math.Cos(e.z);
            double y2 = y * Math.Cos(e.x) - v.z * Math.Sin(e.x), z = y * Math.Sin(e.x) + v.z * Math.Cos(e.x);
            return new Vector3((float)(x * Math.Cos(e.y) + z * Math.Sin(e.y)), (float)y2, (float)(z * Math.Cos(e.y) - x * Math.Sin(e.y)));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get { return (float)Engine.now; } }
        /// <summary>
        /// The step is always FrameTime times timeScale: 0.02 at scale 1 and 0 while paused, so
        /// Time.time stops while paused. Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    public static class Application
    {
        internal static bool pending;
        /// <summary>Set by the host to the number of the scene it laid out.</summary>
        public static int loadedLevel { get; set; }
        /// <summary>What the last LoadLevel asked for: a scene name or number.</summary>
        public static object levelAsked { get; internal set; }

        public static void LoadLevel(int index) { Load(index); }
        public static void LoadLevel(string name) { Load(name); }

        static void Load(object level)
        {
            // Root objects that are not kept are killed here, at the call, and the new scene is
            // laid out at the end of the frame. In Unity, the old scene stays until the load takes
            // effect.
            foreach (var o in Engine.objects.Where(o => !o.kept && o.transform.parent == null).ToList()) o.Kill();
            levelAsked = level;
            pending = true;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider whose position lies straight ahead of the origin, within half a unit of the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            var dir = direction * (1 / direction.magnitude);
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var c in Engine.Components().OfType<Collider>().Where(c => c.enabled))
            {
                var to = c.transform.position - origin;
                float along = to.x * dir.x + to.y * dir.y + to.z * dir.z;
                if (along > 0 && along < nearest && (to - dir * along).magnitude <= 0.5f)
                {
                    nearest = along;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // Mass 1: a force over one frame changes the velocity by force times deltaTime.
        public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.deltaTime; }
        public void AddRelativeForce(float x, float y, float z) { velocity += transform.Rotate(new Vector3(x, y, z)) * Time.deltaTime; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        /// <summary>
        /// A trigger stays true until SetBool clears it. Unity resets a trigger once a transition
        /// uses it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class AudioClip : Object { }

    /// <summary>Prints what it would play.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { Debug.Log(name + " plays"); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log(name + " plays " + clip.name); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A plain field that starts at 0. Unity computes the aspect from the viewport.
        /// </summary>
        public float aspect;
    }

    public class Material : Object { }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public bool enableEmission = true;
    }
}
