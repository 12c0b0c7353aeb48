// A stand-in for the Unity engine, written from what the game's scripts and its host call: not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = original.Copy(copies);
            foreach (Component component in copy.transform.All().SelectMany(t => t.gameObject.components))
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    if (value != null && copies.TryGetValue(value, out object counterpart))
                    {
                        field.SetValue(component, counterpart);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Here the object only gets a flag: it leaves Objects and physics at once and the roots at
        /// the frame's end, whereas Unity destroys it after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public bool destroyed;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return SceneManager.Objects().FirstOrDefault(g => g.tag == tag);
        }

        internal GameObject Copy(Dictionary<object, object> copies)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components.Skip(1))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Set once, on a new object: it leaves the scene's roots and keeps its localPosition.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                SceneManager.roots.Remove(gameObject);
                parentTransform = value;
                value.children.Add(this);
            }
        }

        /// <summary>
        /// Unlike Unity, parent rotation and scale are ignored: world position is only parent
        /// position plus localPosition.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        internal IEnumerable<Transform> All()
        {
            return children.SelectMany(c => c.All()).Prepend(this);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        /// <summary>
        /// Unlike Unity, z is left out.
        /// </summary>
        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    // Rotation is not shown on this host's screen: the stand-in only carries it.
    public struct Quaternion
    {
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step per frame, unlike Unity, which measures each frame's duration.
        /// </summary>
        public static float deltaTime = 1f / 60f;
        public static int frameCount;
    }

    public static class Input
    {
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next(int.MaxValue) / (int.MaxValue - 1.0));
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // The host's side: one frame as Unity runs it.
    public static class Frame
    {
        /// <summary>
        /// Only Start and Update are called, with physics stepped once before Update; Unity also
        /// calls Awake, OnEnable, FixedUpdate and LateUpdate.
        /// </summary>
        public static void Run(params KeyCode[] keys)
        {
            Time.frameCount++;
            Input.keysDown.AddRange(keys);
            List<MonoBehaviour> scripts = SceneManager.Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Physics2D.Simulate(Time.deltaTime);
            foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                Call(script, "Update");
            }
            SceneManager.EndOfFrame();
            Input.keysDown.Clear();
        }

        internal static void Send(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>())
            {
                Call(script, message, argument);
            }
        }

        static void Call(MonoBehaviour script, string message, params object[] arguments)
        {
            script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, arguments);
        }
    }
}
