// Stand-in for the Unity engine: not one of its classes, but the stand-in's own frame loop, which
// the host drives in place of the engine's player, one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        /// <summary>The scenes by name: each makes its objects and returns them (a prefab is not one of them).</summary>
        public static readonly Dictionary<string, Func<GameObject[]>> Scenes = new Dictionary<string, Func<GameObject[]>>();
        public static bool HasQuit { get; internal set; }
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<string> drawn = new List<string>();
        internal static string pending;
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        /// <summary>The texts that GUI drew in the last frame's repaint.</summary>
        public static IReadOnlyList<string> Drawn {
            get { return drawn; }
        }

        /// <summary>The components of type T on the live objects.</summary>
        public static IEnumerable<T> Live<T>() {
            return live.SelectMany(g => g.components).OfType<T>();
        }

        /// <summary>Starts the player anew: nothing live, and the scene of that name loads in the next frame.</summary>
        public static void Boot(string scene) {
            live.Clear();
            kept.Clear();
            touching.Clear();
            HasQuit = false;
            pending = scene;
        }

        /// <summary>One frame: the pending scene load, Start, the triggers, Update, then OnGUI twice, for the layout
        /// event and the repaint event, as the engine calls it at least twice a frame.</summary>
        public static void Frame(float deltaTime, params KeyCode[] keys) {
            Time.deltaTime = deltaTime;
            Input.down = keys;
            if (pending != null) {
                Load(pending);
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started).ToList()) {
                if (live.Contains(b.gameObject)) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Triggers();
            foreach (string method in new[] { "Update", "OnGUI", "OnGUI" }) {
                drawn.Clear();
                foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started).ToList()) {
                    if (live.Contains(b.gameObject)) {
                        Call(b, method);
                    }
                }
            }
        }

        static void Load(string scene) {
            pending = null;
            live.RemoveAll(g => !kept.Contains(g));
            touching.Clear();
            GameObject[] made = Scenes[scene]();
            live.AddRange(made);
            foreach (GameObject g in made) {
                Send(g, "Awake");
            }
        }

        // OnTriggerStay2D to both objects in every frame that their boxes overlap, OnTriggerExit2D in the frame that they part.
        static void Triggers() {
            List<Collider2D> colliders = Live<Collider2D>().ToList();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    if (Math.Abs(a.x - b.x) * 2 < colliders[i].size.x + colliders[j].size.x && Math.Abs(a.y - b.y) * 2 < colliders[i].size.y + colliders[j].size.y) {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            List<(Collider2D, Collider2D)> parted = touching.Except(now).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in now) {
                Send(a.gameObject, "OnTriggerStay2D", b);
                Send(b.gameObject, "OnTriggerStay2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in parted) {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
        }

        internal static void Send(GameObject g, string method, params object[] args) {
            if (live.Contains(g)) {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
                    Call(b, method, args);
                }
            }
        }

        // The scripts' messages are private, as the engine allows: they are called by name.
        static void Call(MonoBehaviour b, string method, params object[] args) {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
