// Stand-in for the Unity engine (UnityEngine with its UI, AI, SceneManagement and Advertisements
// parts): only the members the scripts call, plus Host, which does the player's part: the scene
// list and the frame loop. Nothing is drawn; Animator, OpenURL, Quit and ads only log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    /// <summary>
    /// This Quaternion holds no values at all, unlike Unity's four-component rotation.
    /// </summary>
    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>A destroyed object equals null and tests false, as in Unity.</summary>
    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        internal virtual void Kill() => destroyed = true;

        /// <summary>Copies the object with its components' field values and its children.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, unlike Unity's Instantiate, which applies it.
            var copy = original.Copy(null);
            copy.transform.position = position;
            foreach (var b in copy.GetComponentsInChildren<Behaviour>()) b.Wake();
            return copy;
        }

        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here, and a newly active script is woken on the next frame,
        /// whereas Unity runs Awake and OnEnable within the SetActive call.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            (c as Behaviour)?.Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>Calls the named method on each script of the object, as the engine's messages do.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A script without the method is passed over silently, unlike Unity, whose SendMessage
            // by default logs an error when nothing receives it.
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Call(methodName, value);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            foreach (var c in components.Skip(1)) copy.components.Add(c.Copy(copy));
            foreach (var child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal override void Kill()
        {
            base.Kill();
            components.ForEach(c => c.Kill());
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            // MemberwiseClone copies fields shallowly, so a field that points at the original's
            // own child or component still points there. Unity's Instantiate redirects such
            // references to the copy's parts.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        internal readonly List<Transform> children = new();
        public Transform parent { get; private set; }
        public Vector3 forward { get; private set; }

        /// <summary>Children move with their parent.</summary>
        public Vector3 position
        {
            get => local;
            set
            {
                foreach (var child in children) child.position += value - local;
                local = value;
            }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            // Only a forward direction is stored here, whereas Unity's LookAt turns the
            // transform's rotation.
            forward = d * (1 / d.magnitude);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so switching it calls no OnEnable or OnDisable, as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;

        internal void Wake()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
        }

        internal object Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal override Component Copy(GameObject owner)
        {
            var copy = (Behaviour)base.Copy(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.After(this, time, () => Call(methodName));
        public void StartCoroutine(string methodName) => Host.Step(this, (IEnumerator)Call(methodName));
        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component { }
    public class Light : Behaviour { }
    public class AudioSource : Behaviour { }
    public class Material : Object { }
    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        string state;

        public void Play(string stateName)
        {
            state = stateName;
            Debug.Log(gameObject.name + " plays " + stateName);
        }

        /// <summary>
        /// layerIndex is ignored here, unlike in Unity, which reads the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { public float progress { get; internal set; } }

    public static class RenderSettings
    {
        public static Color ambientSkyColor;
        public static Material skybox;
    }

    /// <summary>Kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    /// <summary>
    /// Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which still
    /// returns a value.
    /// </summary>
    public static class Mathf { public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max); }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// This is a fixed string, unlike Unity, which returns the version set for the project.
        /// </summary>
        public static string version => "1.0";
        public static event Action quitting;
        public static void LoadLevel(int index) => Host.Load(index);
        public static void LoadLevel(string name) => Host.Load(Host.scenes.FindIndex(s => s.name == name));
        public static AsyncOperation LoadLevelAsync(int index) => Host.Load(index);
        /// <summary>
        /// This only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Quit");
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// The player's part: the scenes the build lists, and the frame loop. Each frame wakes and starts
    /// new scripts, calls Update on active ones, runs due Invokes and coroutines on scaled time, then
    /// destroys what was destroyed and switches to a scene that was asked for.
    /// </summary>
    public static class Host
    {
        public static readonly List<(string name, Action build)> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        static readonly List<(Behaviour owner, float due, Action run)> timers = new();
        static int active = -1, next = -1;
        static AsyncOperation loading;

        internal static SceneManagement.Scene ActiveScene =>
            new SceneManagement.Scene { buildIndex = active, name = active < 0 ? null : scenes[active].name };

        internal static AsyncOperation Load(int index)
        {
            next = index;
            return loading = new AsyncOperation();
        }

        internal static void After(Behaviour owner, float seconds, Action run) => timers.Add((owner, Time.time + seconds, run));

        internal static void Step(Behaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) After(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }

        /// <summary>Plays the given time in frames of a fiftieth of a second.</summary>
        public static void Play(float seconds)
        {
            for (var t = 0f; t < seconds - 1e-4f; t += 0.02f) Frame(0.02f);
        }

        static IEnumerable<Behaviour> Live() =>
            objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>().ToList());

        static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live()) b.Wake();
            foreach (var b in Live().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Live().Where(b => b.started && b.enabled && !b.destroyed)) b.Call("Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(t);
                if (t.owner) t.run();
            }
            doomed.ForEach(o => o.Kill());
            doomed.Clear();
            if (next < 0) return;
            objects.ToList().ForEach(o => o.Kill());
            timers.Clear();
            active = next;
            next = -1;
            scenes[active].build();
            loading.progress = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager { public static Scene GetActiveScene() => Host.ActiveScene; }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at its speed; there is no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination is not Vector3 d) return;
            var way = d - transform.position;
            var step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? d : transform.position + way * (step / way.magnitude);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// This is always true here, unlike Unity Ads, which reports whether an ad is ready.
        /// </summary>
        public static bool IsReady() => true;
        public static void Show() => Debug.Log("Advertisement.Show");
    }
}
