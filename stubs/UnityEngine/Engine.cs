// Stand-in for the Unity engine: the player loop, scene loading and the printed screen. Engine is
// not a Unity type; it is the handle the host program drives the stand-in with.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static long frame;
        internal static double time;
        internal static bool building;
        internal static string activeScene = "", pendingScene;

        /// <summary>Whether the screen's lines are printed; tests turn it off.</summary>
        public static bool printing = true;

        public static void Print(string line)
        {
            if (printing && !building)
                Console.WriteLine($"[{time,6:0.00}] {line}");
        }

        public static void Error(string line) => Console.Error.WriteLine($"[{time,6:0.00}] error: {line}");

        /// <summary>Registers the builder of a scene: it makes the scene's objects as the scene file holds them.</summary>
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Keeps an object out of the scene, as a prefab: no messages, and Instantiate copies it into the scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in go.Tree())
            {
                o.prefab = true;
                objects.Remove(o);
            }
            return go;
        }

        /// <summary>Destroys every object, kept ones too, and sets the clock back, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
                o.DestroyTree();
            invokes.Clear();
            contacts.Clear();
            pendingScene = null;
            frame = 0;
            time = 0;
        }

        public static void Load(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Error($"Scene '{sceneName}' couldn't be loaded because it has no builder");
                return;
            }
            foreach (GameObject o in objects.Where(o => !o.kept && o.transform.parent is null).ToList())
                o.DestroyTree();
            contacts.Clear();
            activeScene = sceneName;
            Print($"scene {sceneName} loaded");
            building = true;
            build();
            building = false;
            foreach (GameObject o in objects.ToList())
                Awaken(o);
        }

        internal static void Awaken(GameObject root)
        {
            foreach (GameObject o in root.Tree().Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && o.activeInHierarchy)
                    {
                        b.awoken = true;
                        b.Send("Awake");
                    }
        }

        static IEnumerable<T> Live<T>() where T : Behaviour =>
            objects.SelectMany(o => o.components).OfType<T>().Where(b => b.gameObject.activeInHierarchy && b.enabled).ToList();

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.gameObject.activeInHierarchy && b.enabled)
                    b.Send(message);
        }

        /// <summary>One frame: Starts, FixedUpdate, physics, Update, Invokes and coroutines, animators, LateUpdate, end-of-frame coroutines, then a pending scene load.</summary>
        public static void Step()
        {
            frame++;
            time = frame * (double)Time.fixedDeltaTime;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.awoken && !b.started))
                if (b.gameObject.activeInHierarchy && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            SendAll("FixedUpdate");
            Physics();
            SendAll("Update");
            foreach (var invoke in invokes.Where(i => time + 1e-6 >= i.due).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target)
                    invoke.target.Send(invoke.method);
            }
            foreach (Coroutine c in coroutines.Where(c => c.Ready).ToList())
                if (!c.done)
                    c.Run();
            foreach (Animator animator in Live<Animator>())
                animator.Tick();
            SendAll("LateUpdate");
            foreach (Coroutine c in coroutines.Where(c => c.endOfFrame).ToList())
                if (!c.done)
                    c.Run();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                Load(next);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
                Step();
        }

        static void Physics()
        {
            foreach (Rigidbody2D body in objects.SelectMany(o => o.components).OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
                body.Step();
            var colliders = Live<Collider2D>().ToList();
            foreach (var pair in contacts.ToList())
                if (!colliders.Contains(pair.a) || !colliders.Contains(pair.b) || !pair.a.Overlaps(pair.b))
                {
                    contacts.Remove(pair);
                    Trigger("OnTriggerExit2D", pair.a, pair.b);
                }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j]) && !contacts.Contains((colliders[i], colliders[j])) && !contacts.Contains((colliders[j], colliders[i])))
                    {
                        contacts.Add((colliders[i], colliders[j]));
                        Trigger("OnTriggerEnter2D", colliders[i], colliders[j]);
                    }
        }

        static void Trigger(string message, Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (!self.gameObject.destroyed)
                    foreach (MonoBehaviour script in self.GetComponents<MonoBehaviour>())
                        script.Send(message, other);
        }

        /// <summary>The scene's PlayerInput components pass the action's value to their handlers.</summary>
        public static void Input(string action, object value, bool performed = true)
        {
            var context = new InputAction.CallbackContext { value = value, performed = performed };
            foreach (PlayerInput input in Live<PlayerInput>())
                input.Route(action, context);
        }

        /// <summary>Prints the scene, the cameras and every visible sprite with its position.</summary>
        public static void Look()
        {
            Console.WriteLine($"[{time,6:0.00}] scene {activeScene}");
            foreach (Camera camera in Live<Camera>())
                Console.WriteLine($"  camera {camera.name} at {camera.transform.position}");
            foreach (SpriteRenderer sr in objects.SelectMany(o => o.components).OfType<SpriteRenderer>().Where(s => s.enabled && s.sprite && s.gameObject.activeInHierarchy))
                Console.WriteLine($"  {sr.name}: {sr.sprite.name} at {sr.transform.position}");
            foreach (Image image in Live<Image>().Where(i => i.color.a > 0))
                Console.WriteLine($"  {image.name}: alpha {image.color.a:0.00}");
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This is fixed at 0.02 and read-only in this stub. Unity's fixedDeltaTime also defaults
        /// to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// Here this always equals fixedDeltaTime and ignores timeScale. Unity's deltaTime is the
        /// measured frame time, scaled by timeScale.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        /// <summary>
        /// This ignores timeScale, unlike Unity, where Time.time is scaled time.
        /// </summary>
        public static float time => (float)Engine.time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The maximum is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }
}
