// Stand-in for the Unity engine, which does not run here. It holds only the members that the
// game's scripts call, and what the example host needs to play the engine's part: objects made
// by name, messages, one frame step, input held for one frame and PlayerPrefs kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        /// <summary>A power of two, so that frames add up to whole seconds exactly.</summary>
        public static readonly float deltaTime = 1f / 64;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static bool isQuitting;
        public static string openedURL;
        /// <summary>
        /// Unlike Unity, where Quit closes the player, this only sets a flag and prints; the host
        /// stops reading commands once the current one is done.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
            Console.WriteLine("Application: quit");
        }
        /// <summary>
        /// The URL is only recorded and printed, unlike Unity, which hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Application: open " + url);
        }
    }

    /// <summary>Kept in memory; the host loads and saves them as key=value lines.</summary>
    public static class PlayerPrefs
    {
        public static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void Load(string path)
        {
            if (!File.Exists(path))
                return;
            foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2))
                values[pair[0]] = int.Parse(pair[1]);
        }
        public static void Save(string path) => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    /// <summary>The host puts keys and touches here; they are cleared after one frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a script adds no required component, unlike Unity, which
        /// adds it.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public sealed class GameObject
    {
        /// <summary>Every object of the loaded scene.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        public string name, tag;
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, string tag = "Untagged", GameObject parent = null)
        {
            this.name = name;
            this.tag = tag;
            transform = AddComponent<Transform>();
            transform.parent = parent?.transform;
            all.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes; Unity would also send OnEnable or OnDisable to the object's
        /// enabled scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string value) => tag == value;
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                    return component;
            }
            return default;
        }
        /// <summary>Finds an object of the scene by name, shown or hidden.</summary>
        public static GameObject Find(string name) => all.Find(o => o.name == name);

        /// <summary>
        /// Calls the named method, private ones too, on each script of this object; false when none
        /// has it.
        /// </summary>
        public bool SendMessage(string methodName, object value = null) => Send(methodName, value, false);

        internal bool Send(string methodName, object value, bool enabledOnly)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool found = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (enabledOnly && !script.enabled)
                    continue;
                MethodInfo method = script.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length
                        && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
                if (method == null)
                    continue;
                found = true;
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            return found;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    /// <summary>Positions add up along the parents; rotation and scale are left out.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 connectedAnchor;
        public Vector3 axis = new Vector3(1, 0, 0);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60;
        /// <summary>
        /// This takes the Camera of the first object tagged MainCamera, hidden or disabled, while
        /// Unity's returns the first enabled camera with that tag.
        /// </summary>
        public static Camera main => GameObject.all.FirstOrDefault(o => o.CompareTag("MainCamera"))?.GetComponent<Camera>();
    }

    public class AudioClip
    {
        public string name;
        public override string ToString() => name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal IEnumerator body;
        float resumeAt;

        /// <summary>Runs to the next yield once its wait is over; false when it has ended.</summary>
        internal bool Advance()
        {
            if (Time.time < resumeAt)
                return true;
            if (!body.MoveNext())
                return false;
            resumeAt = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield at once, the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { body = routine };
            if (coroutine.Advance())
                running.Add(coroutine);
            return coroutine;
        }
        public void StopCoroutine(IEnumerator routine) => running.RemoveAll(c => c.body == routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>The engine's loop, which the host drives one frame at a time.</summary>
    public static class Engine
    {
        public static void Step()
        {
            // Time.time advances by the fixed step even when timeScale is zero, unlike Unity's,
            // which follows timeScale, so WaitForSeconds here ends on schedule whatever timeScale
            // is.
            Time.time += Time.deltaTime;
            Coroutine[] waiting = MonoBehaviour.running.ToArray();
            foreach (GameObject o in GameObject.all.ToArray())
                if (o.activeInHierarchy)
                    o.Send("Update", null, true);
            foreach (Coroutine coroutine in waiting)
                if (MonoBehaviour.running.Contains(coroutine) && !coroutine.Advance())
                    MonoBehaviour.running.Remove(coroutine);
            Input.keysDown.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>Drops the scene's objects and their coroutines before another scene is built.</summary>
        public static void Clear()
        {
            GameObject.all.Clear();
            MonoBehaviour.running.Clear();
        }
    }
}
