// Stand-in for Unity (not Unity itself): objects, components and behaviours, as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, copy => { copy.position = position; copy.rotation = rotation; });
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent, copy => { });
        }

        // Ends the object and its children at the end of the frame, or that many seconds later.
        public static void Destroy(Object obj, float t = 0)
        {
            // The cast lets only a GameObject be destroyed, where Unity also removes single
            // components; the ended object stays a live reference instead of comparing equal to
            // null as in Unity.
            Host.destroys.Add(((GameObject)obj, Time.time + t));
        }

        // Copies the whole hierarchy; references into it point at the copy's own objects.
        static T Copy<T>(T original, Transform parent, System.Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Collect(source, map);
            foreach (var copy in map.Values)
            {
                copy.Copied(map);
            }
            var root = (GameObject)map[source];
            root.name += "(Clone)";
            root.transform.parent = parent;
            place(root.transform);
            Host.Wake(root);
            return (T)map[original];
        }

        static void Collect(GameObject source, Dictionary<Object, Object> map)
        {
            map[source] = (Object)source.MemberwiseClone();
            foreach (var component in source.components)
            {
                map[component] = (Object)component.MemberwiseClone();
            }
            foreach (var child in source.transform.children)
            {
                Collect(child.gameObject, map);
            }
        }

        internal virtual void Copied(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out var copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, awoken;
        internal List<Component> components = new List<Component>();

        // Host side: a new object is a root of the current scene; rect gives it a RectTransform.
        public GameObject(string name, bool rect = false)
        {
            this.name = name;
            transform = Attach(rect ? new RectTransform() : new Transform());
            transform.parent = null;
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Host.All().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.All().FirstOrDefault(g => g.tag == tag);
        }

        /// <summary>
        /// No Awake runs for a component added to an object that is already awake, where Unity runs
        /// it at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public List<T> GetComponents<T>()
        {
            return components.OfType<T>().ToList();
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        internal override void Copied(Dictionary<Object, Object> map)
        {
            base.Copied(map);
            components = components.ConvertAll(c => (Component)map[c]);
            awoken = false;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();
        internal List<(string method, float due)> invokes = new List<(string, float)>();

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Host.Call(this, methodName, value));
        }

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Only a WaitForSeconds delays the next step; any other yielded value, a nested
                // IEnumerator included, resumes at the next frame, where Unity would run the
                // nested one to its end first.
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Time.time + time));
        }

        internal override void Copied(Dictionary<Object, Object> map)
        {
            base.Copied(map);
            started = false;
            routines = new List<(IEnumerator, float)>();
            invokes = new List<(string, float)>();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A 2D transform: a position and a turn about z, both kept relative to the parent.
    public class Transform : Component, IEnumerable
    {
        Vector3 localPosition;
        float localAngle;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            // The local position is kept, so the world position moves with the new parent; Unity's
            // parent setter keeps the world position instead.
            set
            {
                (parentTransform?.children ?? Host.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Host.roots).Add(this);
            }
        }

        float angle => localAngle + (parent?.angle ?? 0);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle);
        }

        public Quaternion rotation
        {
            get => new Quaternion(angle);
            set => localAngle = value.angle - (parent?.angle ?? 0);
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0), angle);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float c = System.MathF.Cos(degrees / Mathf.Rad2Deg), s = System.MathF.Sin(degrees / Mathf.Rad2Deg);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        internal override void Copied(Dictionary<Object, Object> map)
        {
            base.Copied(map);
            children = children.ConvertAll(c => (Transform)map[c]);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field that is not tied to position, unlike Unity, where setting it moves the
        /// transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    public class Sprite : Object
    {
        // Host side: a blank placeholder with a name.
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    // Shows an 800 x 600 screen at 20 pixels a unit, centred on the camera.
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 400) / 20, (position.y - 300) / 20, position.z);
        }
    }
}
