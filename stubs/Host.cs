// Stand-in for the Unity player's own part, which the scripts never see: it keeps the scene, runs
// the frames in Unity's order, presses and releases the mouse and loads scenes by build index.
// Used by the console player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60;

        /// <summary>What builds the scene of each build index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        /// <summary>Where PlayerPrefs are kept: the PLAYERPREFS_FILE setting, or the user's app data.</summary>
        public static string PrefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tap-targets", "playerprefs.txt");

        public static bool HasQuit { get; internal set; }
        public static int SceneIndex { get; private set; } = -1;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static int? pendingScene;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static Vector3? press, release;
        private static GameObject pressed;
        private static int frame;

        /// <summary>The active objects of the scene.</summary>
        public static IEnumerable<GameObject> Objects => scene.Where(g => g.activeInHierarchy).ToList();

        /// <summary>An object kept outside the scene, to be copied with Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>A fresh start of the program, with its saved values in prefsFile and a fixed random seed.</summary>
        public static void Reset(string prefsFile)
        {
            PrefsFile = prefsFile;
            PlayerPrefs.Reload();
            Random.generator = new System.Random(0);
            HasQuit = false;
            Time.time = 0;
            Time.timeScale = 1;
        }

        public static void LoadScene(int index) => Open(Scenes[index], index);

        /// <summary>Every object of the old scene goes, then build makes the new one.</summary>
        public static void Open(Action build, int index = -1)
        {
            scene.ForEach(g => g.destroyed = true);
            scene.Clear();
            coroutines.Clear();
            pressed = null;
            SceneIndex = index;
            Time.timeSinceLevelLoad = 0;
            build();
        }

        public static void Press(Vector3 screenPoint) => press = screenPoint;
        public static void Release(Vector3 screenPoint) => release = screenPoint;

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / FrameTime); n > 0 && !HasQuit; n--) Frame();
        }

        /// <summary>One frame: Start, mouse messages, Update, coroutines, then destroys and scene loads.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (var script in Scripts().Where(s => !s.started).ToList())
                if (Live(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }

            Input.down = press != null;
            Input.up = release != null;
            if (press is Vector3 down)
            {
                Input.mousePosition = down;
                pressed = Under(down);
                if (pressed != null) SendAll(pressed, "OnMouseDown");
            }
            if (release is Vector3 up)
            {
                Input.mousePosition = up;
                if (pressed != null && !pressed.destroyed) SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
            press = release = null;

            foreach (var script in Scripts().Where(s => s.started).ToList())
                if (Live(script)) Send(script, "Update");

            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < frame && !(c.current is Coroutine) && (!(c.current is WaitForSeconds) || Time.time >= c.until))
                    Step(c);

            foreach (var g in doomed)
            {
                g.destroyed = true;
                scene.Remove(g);
            }
            doomed.Clear();
            coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
            if (pendingScene is int index)
            {
                pendingScene = null;
                if (Scenes.ContainsKey(index)) LoadScene(index);
                else Debug.Log($"Scene {index} couldn't be loaded: it is not in the build");
            }
        }

        private static IEnumerable<MonoBehaviour> Scripts() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>());
        private static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy && !script.gameObject.destroyed;

        /// <summary>The object whose enabled collider is under the point, the highest sorting order on top.</summary>
        private static GameObject Under(Vector3 screenPoint)
        {
            var point = Camera.main?.ScreenToWorldPoint(screenPoint);
            return scene.Where(g => g.activeInHierarchy && g.GetComponent<Collider2D>() is Collider2D c && c.enabled
                    && MathF.Abs(point.Value.x - g.transform.position.x) <= c.size.x * MathF.Abs(g.transform.localScale.x) / 2
                    && MathF.Abs(point.Value.y - g.transform.position.y) <= c.size.y * MathF.Abs(g.transform.localScale.y) / 2)
                .OrderBy(g => g.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0).LastOrDefault();
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)", false) { tag = original.tag };
            copy.components.Clear();
            copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = null;
            copy.SetActive(original.activeSelf);
            copy.inScene = true;
            scene.Add(copy);
            SendAll(copy, "Awake");
            return copy;
        }

        internal static void Destroy(GameObject gameObject) => doomed.Add(gameObject);

        /// <summary>The most derived declaration of a method with no parameters, whatever its access.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls the message method if the script has one; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour script, string message)
        {
            try
            {
                Find(script.GetType(), message)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        private static void SendAll(GameObject gameObject, string message)
        {
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs a coroutine up to its next yield; one that ends resumes the one waiting on it.</summary>
        private static void Step(Coroutine c)
        {
            bool more = false;
            if (!c.owner.gameObject.destroyed)
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            if (!more)
            {
                c.done = true;
                if (c.waiter != null) Step(c.waiter);
                return;
            }
            c.frame = frame;
            c.current = c.routine.Current;
            if (c.current is WaitForSeconds wait) c.until = Time.time + wait.seconds;
            if (c.current is Coroutine child)
            {
                if (child.done) c.current = null;
                else child.waiter = c;
            }
        }
    }
}
