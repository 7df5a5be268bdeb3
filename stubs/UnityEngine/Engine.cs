// A stand-in for the Unity engine: the scenes a host registers and the frame loop that runs the scripts.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> Destroyed = new HashSet<GameObject>();

        static readonly Dictionary<string, System.Action> _Builders = new Dictionary<string, System.Action>();
        static HashSet<(Collider2D, Collider2D)> _Overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<Collider2D> _Hovered = new HashSet<Collider2D>();
        static string _RequestedScene;
        static int _Steps;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static IReadOnlyList<GameObject> Objects
        {
            get { return Scene; }
        }

        public static void AddScene(string name, System.Action build)
        {
            _Builders[name] = build;
        }

        // An object built for Instantiate only: never in the scene
        public static GameObject Template(string name)
        {
            GameObject template = new GameObject(name);
            Scene.Remove(template);
            return template;
        }

        // The host's first load: the scene comes at once
        public static void Load(string name)
        {
            QuitRequested = false;
            LoadScene(name);
        }

        internal static void RequestScene(string name)
        {
            if (_Builders.ContainsKey(name))
            {
                _RequestedScene = name;
            }
            else
            {
                System.Console.Error.WriteLine("Scene '{0}' couldn't be loaded: the host has not registered it", name);
            }
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            return Scene.Select(go => go.GetComponent<Collider2D>()).Where(box => box != null);
        }

        // One step of 0.02 s with the keys held, those pressed on it, and the pointer in world units
        public static void Step(ICollection<KeyCode> held, ICollection<KeyCode> pressed, Vector2? pointer)
        {
            Time.time = _Steps * Time.deltaTime;
            Input.Held = new HashSet<KeyCode>(held);
            Input.Pressed = new HashSet<KeyCode>(pressed);

            List<MonoBehaviour> scripts = Scene.SelectMany(go => go.Components.OfType<MonoBehaviour>()).ToList();
            List<MonoBehaviour> starting = scripts.Where(script => !script.Started).ToList();
            foreach (MonoBehaviour script in starting)
            {
                script.Started = true;
                Send(script, "Start");
            }
            SendAll(scripts, "FixedUpdate");
            MoveBodies();
            SendTriggers();
            SendMouse(pointer);
            SendAll(scripts, "Update");

            Scene.RemoveAll(go => Destroyed.Contains(go));
            Destroyed.Clear();
            if (_RequestedScene != null)
            {
                LoadScene(_RequestedScene);
            }
            _Steps++;
        }

        static void LoadScene(string name)
        {
            Scene.Clear();
            _Overlaps.Clear();
            _Hovered.Clear();
            _RequestedScene = null;
            SceneName = name;
            _Builders[name]();
        }

        static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        static void SendAll(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                Send(script, message);
            }
        }

        static void SendToObject(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour script in target.Components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, args);
            }
        }

        // Bodies that are not kinematic fall and move by their velocity
        static void MoveBodies()
        {
            // Unlike Unity, bodies never collide here: nothing resolves contacts, so solid boxes
            // pass through one another and a falling body keeps falling.
            foreach (Rigidbody2D body in Scene.Select(go => go.GetComponent<Rigidbody2D>()).Where(body => body != null && !body.isKinematic).ToList())
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
                Vector3 position = body.transform.localPosition;
                body.transform.localPosition = new Vector3(position.x + body.velocity.x * Time.deltaTime, position.y + body.velocity.y * Time.deltaTime, position.z);
            }
        }

        // OnTriggerEnter2D when two boxes start to overlap and either is a trigger
        static void SendTriggers()
        {
            // Unlike Unity, a trigger message needs no Rigidbody2D on either object, boxes that
            // only touch at an edge don't count, and no stay or exit messages follow.
            List<Collider2D> boxes = Colliders().ToList();
            HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                    {
                        overlaps.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in overlaps.Where(pair => !_Overlaps.Contains(pair)).ToList())
            {
                SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                SendToObject(b.gameObject, "OnTriggerEnter2D", a);
            }
            _Overlaps = overlaps;
        }

        static void SendMouse(Vector2? pointer)
        {
            foreach (Collider2D box in Colliders().ToList())
            {
                bool over = pointer.HasValue && box.Contains(pointer.Value);
                if (over && _Hovered.Add(box))
                {
                    SendToObject(box.gameObject, "OnMouseEnter");
                }
                if (!over && _Hovered.Remove(box))
                {
                    SendToObject(box.gameObject, "OnMouseExit");
                }
                // Unlike Unity, which sends OnMouseDown only to the collider its pointer ray hits,
                // every box under the pointer gets it here.
                if (over && Input.Pressed.Contains(KeyCode.Mouse0))
                {
                    SendToObject(box.gameObject, "OnMouseDown");
                }
            }
        }
    }
}
