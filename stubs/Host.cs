// Stand-in for Unity (not Unity itself): the host side that plays the scenes, one fixed step a frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static System.Action[] scenes;
        public static int scene;
        public static List<Transform> roots = new List<Transform>();
        internal static int sceneToLoad = -1;
        internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
        static int frame;
        static bool building;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // Builds the scene of that build index; its objects get Awake once the builder has set their fields.
        public static void Load(int index)
        {
            scene = index;
            sceneToLoad = -1;
            roots.Clear();
            destroys.Clear();
            building = true;
            scenes[index]();
            building = false;
            foreach (var root in roots.ToList())
            {
                Wake(root.gameObject);
            }
        }

        public static void Frame()
        {
            // Each frame is exactly one 0.02 step, with one FixedUpdate before Update; Unity's
            // frames vary in length and may run FixedUpdate zero or several times.
            Time.time = ++frame * Time.fixedDeltaTime;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            Send(Behaviours().Where(b => b.started), "FixedUpdate");
            Physics();
            Send(Behaviours().Where(b => b.started), "Update");
            foreach (var b in Behaviours())
            {
                foreach (var invoke in b.invokes.Where(i => Due(i.due)).ToList())
                {
                    b.invokes.Remove(invoke);
                    Call(b, invoke.method);
                }
                foreach (var routine in b.routines.Where(r => Due(r.due)).ToList())
                {
                    b.routines.Remove(routine);
                    b.StartCoroutine(routine.routine);
                }
            }
            Input.down.Clear();
            foreach (var destroy in destroys.Where(d => Due(d.due)).ToList())
            {
                destroys.Remove(destroy);
                var t = destroy.obj.transform;
                (t.parent?.children ?? roots).Remove(t);
            }
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        static bool Due(float time) => time <= Time.time + 0.001f;

        // The active objects of the scene, parents before their children.
        public static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(t => Active(t.gameObject)).ToList();
        }

        static IEnumerable<GameObject> Active(GameObject g)
        {
            return g.active ? g.transform.children.ToList().SelectMany(c => Active(c.gameObject)).Prepend(g) : Enumerable.Empty<GameObject>();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy)
            {
                return;
            }
            if (!g.awoken)
            {
                g.awoken = true;
                Send(g.GetComponents<MonoBehaviour>(), "Awake");
            }
            foreach (var child in g.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        // Moves the bodies, then sends each pair of colliders that begin to overlap its messages.
        static void Physics()
        {
            var objects = All();
            foreach (var body in objects.SelectMany(g => g.GetComponents<Rigidbody2D>()))
            {
                body.position += body.velocity * Time.fixedDeltaTime;
            }
            var colliders = objects.SelectMany(g => g.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Unlike Unity, messages go out whether or not either object has a
                    // Rigidbody2D, colliding bodies never push apart, and no Stay or Exit messages
                    // exist.
                    if (System.Math.Abs(d.x) * 2 < a.size.x + b.size.x && System.Math.Abs(d.y) * 2 < a.size.y + b.size.y
                        && now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        foreach (var (self, other) in new[] { (a, b), (b, a) })
                        {
                            Send(self.gameObject.GetComponents<MonoBehaviour>(), trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
                        }
                    }
                }
            }
            contacts = now;
        }

        static void Send(IEnumerable<MonoBehaviour> behaviours, string message, params object[] args)
        {
            foreach (var b in behaviours.ToList())
            {
                Call(b, message, args);
            }
        }

        // Calls a message by name, private ones too; nothing when the behaviour has none. As in Unity,
        // an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            try
            {
                return b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
                return null;
            }
        }
    }
}
