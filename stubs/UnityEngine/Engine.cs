// Stand-in for the Unity engine: no rendering, only what the game's scripts, the example and the tests call.
// The frame loop, scenes, coroutines, trigger checks, input and time.
using System.Collections;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The stand-in's own driver: the host registers scenes, marks prefabs and runs frames.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new();
        private static readonly Dictionary<int, Action> Scenes = new();
        private static readonly List<(MonoBehaviour owner, Stack<IEnumerator> stack)> Routines = new();
        private static HashSet<(Rigidbody, Collider)> _inside = new();

        public static void Register(int buildIndex, Action build) => Scenes[buildIndex] = build;

        /// <summary>An asset: it and its children take no part in frames, tag searches or physics.</summary>
        public static GameObject Prefab(string name) => new(name) { asset = true };

        internal static List<GameObject> Live() => objects.Where(o => !o.IsAsset).ToList();
        internal static List<T> All<T>() => Live().SelectMany(o => o.GetComponents<T>()).ToList();

        internal static void Load(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                objects.Clear();
                Routines.Clear();
                _inside.Clear();
            }
            var first = objects.Count;
            Scenes[buildIndex]();
            foreach (var behaviour in objects.Skip(first).Where(o => !o.IsAsset).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                behaviour.Send("Awake");
        }

        /// <summary>Each frame: Start where not yet started, Update, FixedUpdate, triggers, coroutines, audio time.</summary>
        public static void Step(int frames = 1)
        {
            for (var frame = 0; frame < frames; frame++)
            {
                List<MonoBehaviour> fresh;
                while ((fresh = All<MonoBehaviour>().Where(b => b.enabled && !b.started).ToList()).Count > 0)
                    foreach (var behaviour in fresh)
                    {
                        behaviour.started = true;
                        behaviour.Send("Start");
                    }
                foreach (var message in new[] { "Update", "FixedUpdate" })
                    foreach (var behaviour in All<MonoBehaviour>().Where(b => b.enabled && b.started))
                        behaviour.Send(message);
                Triggers();
                foreach (var routine in Routines.ToList())
                    if (!Resume(routine.stack)) Routines.Remove(routine);
                foreach (var source in All<AudioSource>()) source.Advance(FrameTime);
                Input.mouseScrollDelta = default;
            }
        }

        /// <summary>A body entering an enabled trigger's box sends OnTriggerEnter to both objects, once per entry.</summary>
        private static void Triggers()
        {
            var now = new HashSet<(Rigidbody, Collider)>();
            var colliders = All<Collider>();
            foreach (var body in All<Rigidbody>())
                foreach (var trigger in colliders.Where(c => c.enabled && c.isTrigger && c.gameObject != body.gameObject && c.Contains(body.position)))
                {
                    now.Add((body, trigger));
                    if (_inside.Contains((body, trigger))) continue;
                    foreach (var behaviour in trigger.gameObject.GetComponents<MonoBehaviour>())
                        behaviour.Send("OnTriggerEnter", body.GetComponent<Collider>());
                    foreach (var behaviour in body.gameObject.GetComponents<MonoBehaviour>())
                        behaviour.Send("OnTriggerEnter", trigger);
                }
            _inside = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            if (Resume(stack)) Routines.Add((owner, stack));
        }

        internal static void StopCoroutines(MonoBehaviour owner) => Routines.RemoveAll(routine => routine.owner == owner);

        /// <summary>Runs to the next yield (a yielded IEnumerator runs first, to its end); false once finished.</summary>
        private static bool Resume(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                if (!stack.Peek().MoveNext())
                    stack.Pop();
                else if (stack.Peek().Current is IEnumerator inner)
                    stack.Push(inner);
                else
                    return true;
            }
            return false;
        }
    }

    /// <summary>Values are set by the host; the wheel delta lasts one frame.</summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> Values = new();
        public static Vector2 mouseScrollDelta { get; set; }

        public static float GetAxis(string axisName) => Values.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
        public static void Set(string name, float value) => Values[name] = value;
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Random
    {
        private static readonly System.Random Generator = new();

        public static int Range(int minInclusive, int maxExclusive) => Generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>Quit only records the request; the host ends on it.</summary>
    public static class Application
    {
        public static bool QuitRequested { get; private set; }

        public static void Quit() => QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Single drops every object of the current scene, builds the scene, then runs Awake on it.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.Load(sceneBuildIndex, mode);
    }
}
