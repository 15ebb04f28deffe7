// Stand-in for the Unity engine: the player loop that the host steps a frame at a time, with the scene loading,
// time, input, screen and saved prefs that go with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scene builders, prefabs and the frame step.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>How the host builds each scene, by build index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static int sceneToLoad = -1;
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>(), running = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>A GameObject kept outside the scene for Instantiate to copy; it gets no messages.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>One frame of 1/60 s real time: fixed steps, mouse messages, Start, Update, destroys, scene load.</summary>
        public static void Step()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep - 1e-5f; fixedTime -= FixedStep)
            {
                StartNew();
                SendRunning("FixedUpdate");
                Physics.Step();
            }
            Physics.Mouse();
            StartNew();
            SendRunning("Update");
            var due = destroys.FindAll(d => d.due <= Time.time);
            destroys.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) Kill(d.obj);
            if (sceneToLoad >= 0) Load();
            running.RemoveAll(b => !b);
            Input.EndFrame();
        }

        static void Load()
        {
            SceneManager.active = sceneToLoad;
            sceneToLoad = -1;
            foreach (var o in objects.ToArray()) if (!Kept(o.transform)) Kill(o);
            Scenes[SceneManager.active]();
        }

        static bool Kept(Transform t) => t != null && (t.gameObject.kept || Kept(t.parent));

        static void Kill(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            objects.Remove(g);
            foreach (var part in g.components) part.destroyed = true;
            foreach (var child in objects.Where(o => ReferenceEquals(o.transform.parent, g.transform)).ToList()) Kill(child);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            Send(b, "Awake");
            starting.Add(b);
        }

        static void StartNew()
        {
            while (starting.Count > 0)
            {
                var batch = starting.ToArray();
                starting.Clear();
                foreach (var b in batch.Where(b => b))
                {
                    running.Add(b);
                    Send(b, "Start");
                }
            }
        }

        /// <summary>To every started, enabled script that is still alive.</summary>
        static void SendRunning(string message)
        {
            foreach (var b in running.ToArray()) if (b && b.enabled) Send(b, message);
        }

        /// <summary>Calls the script's method of that name, private or public, as Unity's messages do.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{key.Item1.Name}.{message}: {e.InnerException}"); }
        }

        internal static void SendAll(GameObject g, string message, object arg = null)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour) Send(c, message, arg);
        }

        /// <summary>Instantiate: a copy with its components' field values, arrays copied, and references to the original's
        /// own object and components pointed at the copy's.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            var map = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
            var pairs = original.components.Where(c => !(c is Transform))
                .Select(c => (c, n: (Component)Activator.CreateInstance(c.GetType()))).ToList();
            foreach (var (c, n) in pairs)
            {
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var (c, n) in pairs)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, Map(f.GetValue(c), map));
            foreach (var (_, n) in pairs) Added(n);
            return copy;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Map(array.GetValue(i), map), i);
                return array;
            }
            return value is Object && map.TryGetValue(value, out var mapped) ? mapped : value;
        }
    }

    public static class Time
    {
        public static float deltaTime = 1 / 60f, timeScale = 1f;
        internal static float time;
    }

    public enum KeyCode { Space, Q, W, E, I, O, P, Mouse0, Mouse1, Mouse2 }

    /// <summary>Input that the host sets between frames; a change shows as Down or Up in the one frame after it.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), was = new HashSet<KeyCode>();
        static float wheel;

        /// <summary>The cursor in screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition { get; private set; }

        public static void SetMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);

        /// <summary>A key, or a mouse button as KeyCode.Mouse0 + its number, goes down or up.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        /// <summary>The "Mouse ScrollWheel" axis for the next frame.</summary>
        public static void SetWheel(float delta) => wheel = delta;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !was.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => was.Contains(KeyCode.Mouse0 + button) && !GetMouseButton(button);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

        internal static void EndFrame()
        {
            was.Clear();
            was.UnionWith(held);
            wheel = 0;
        }
    }

    public static class Screen
    {
        public static int width = 840, height = 560;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Kept in a plain text file in the working directory, a "key=value" line each.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
