// A plain stand-in for the Unity engine, not the engine: frames, time, input, scenes and Resources,
// with only the members that PackAttack's scripts call and the few that example/ and tests need to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's loop: example/ and the tests run the frames through it.
    public static class Engine
    {
        static float now;
        static readonly List<(MonoBehaviour who, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Invoke(MonoBehaviour who, string method, float seconds) => invokes.Add((who, method, now + seconds));

        // One frame: a pending scene load, the keys that went down, all Starts due, then all Updates, triggers and Invokes.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            SceneManager.Apply();
            Input.NextFrame();
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
                if (Runs(script) && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            foreach (MonoBehaviour script in scripts)
                if (Runs(script) && script.started)
                    script.Call("Update");
            Triggers();
            foreach (var due in invokes.Where(i => i.due <= now).ToArray())
            {
                invokes.Remove(due);
                if (due.who)
                    due.who.Call(due.method);
            }
        }

        static bool Runs(MonoBehaviour script) => script && script.enabled && script.gameObject.activeInHierarchy;

        // OnTriggerEnter2D on both objects when two enabled circles begin to overlap.
        static void Triggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a || !b || Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) > a.radius + b.radius)
                        continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    Tell(a.gameObject, b);
                    Tell(b.gameObject, a);
                }
            touching = overlapping;
        }

        static void Tell(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                script.Call("OnTriggerEnter2D", other);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 800;
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Assert(bool condition)
        {
            if (!condition)
                Console.Error.WriteLine("Assertion failed");
        }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The key goes down in the next frame.
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool anyKeyDown => down.Count > 0;
    }

    // The assets under any folder named Resources beside the program, by path without extension; all are sounds here.
    public static class Resources
    {
        static HashSet<string> assets;

        public static Object Load(string path)
        {
            assets ??= Directory.GetDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories)
                .SelectMany(folder => Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                    .Select(file => Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/')))
                .ToHashSet();
            return assets.Contains(path) ? new AudioClip { name = Path.GetFileName(path) } : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int? pending;

        // Registers a scene in build order: build makes its objects.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => active;

        // At the start of the next frame: all but the objects kept by DontDestroyOnLoad go, then the scene's are made.
        internal static void Apply()
        {
            if (pending == null)
                return;
            var (name, build) = scenes[pending.Value];
            pending = null;
            foreach (GameObject root in GameObject.all.Where(g => !g.kept && g.transform.parent == null).ToArray())
                root.Kill();
            active = new Scene { name = name };
            build();
        }
    }
}
