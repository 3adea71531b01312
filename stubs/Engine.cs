// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not Unity
// itself, only the members that the game's scripts call, so that they build and run on .NET.
// Objects live in Host's scene and Host runs the frames (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A live copy in the scene; Awake runs now, Start before its first Update.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Host.Copy(original, position, rotation);

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are removed here; destroying a component does nothing, unlike
            // Unity, which removes the component.
            if (obj is GameObject gameObject) Host.Destroy(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, destroyed;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            this.inScene = inScene;
            if (inScene) Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on the
        /// first activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (inScene && component is MonoBehaviour script) Host.Send(script, "Awake");
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that no object uses gives an empty array in this stub, unlike Unity, which throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        /// <summary>This component with its field values, on another object.</summary>
        internal virtual Component CopyTo(GameObject other)
        {
            // All fields, private ones too, are copied shallowly here, so a list is shared with
            // the original. Unity's Instantiate copies only serialized fields, and it copies them
            // deeply.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = other;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Here parent is only a link: position stays a world value of its own. In Unity, moving
        /// the parent moves the child, and setting a parent keeps the world position.
        /// </summary>
        public Transform parent { get; set; }
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        /// <summary>Runs this script's IEnumerator method of that name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var method = Host.Find(GetType(), methodName);
            if (method?.ReturnType == typeof(IEnumerator)) return StartCoroutine((IEnumerator)method.Invoke(this, null));
            Debug.Log($"Coroutine '{methodName}' couldn't be started: {GetType().Name} has no such method");
            return null;
        }

        public static void print(object message) => Debug.Log(message);

        internal override Component CopyTo(GameObject other)
        {
            var copy = (MonoBehaviour)base.CopyTo(other);
            copy.started = false;
            return copy;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        public Material material { get; private set; } = new Material();

        internal override Component CopyTo(GameObject other)
        {
            var copy = (Renderer)base.CopyTo(other);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public int sortingOrder { get; set; }
    }

    /// <summary>A box of size world units around the object, scaled by it, that takes taps.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        private float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// The camera's rotation is ignored here, unlike in Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>No sound here: each one-shot is logged.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log($"Sound: {clip?.name} at volume {volumeScale}");
    }

    public class GUISkin : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object current;
        internal Coroutine waiter;
        internal bool done;
        internal int frame;
        internal float until;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>The player's log is standard error, so standard output stays free for the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is pressed here, and only in the frame that follows Host.Press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    /// <summary>A phone held upright.</summary>
    public static class Screen
    {
        public static int width => 540;
        public static int height => 960;
    }

    public static class Application
    {
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.HasQuit = true;
        }
    }

    /// <summary>Int and float values by key, kept in the file Host.PrefsFile.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static Dictionary<string, object> Values => values ??= Load();

        internal static void Reload() => values = null;

        private static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (File.Exists(Host.PrefsFile))
                foreach (var fields in File.ReadAllLines(Host.PrefsFile).Select(line => line.Split('\t')))
                    loaded[fields[0]] = fields[1] == "float"
                        ? float.Parse(fields[2], CultureInfo.InvariantCulture) : (object)int.Parse(fields[2], CultureInfo.InvariantCulture);
            return loaded;
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Host.PrefsFile)));
            File.WriteAllLines(Host.PrefsFile, Values.Select(p =>
                $"{p.Key}\t{(p.Value is float ? "float" : "int")}\t{Convert.ToString(p.Value, CultureInfo.InvariantCulture)}"));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene of that build index replaces this one at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}
