// Stand-in for the Unity engine (namespace UnityEngine): a plain model of the members that the game's
// scripts call, driven frame by frame by Host. No rendering, physics engine or audio output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        public string name;

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object o)
        {
            Host.Pending.Add(o);
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Clone(original, map, null);
            // References inside the copied hierarchy point at the copies, as in Unity.
            foreach (var c in map.Values.OfType<MonoBehaviour>())
            {
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(Host.Flags | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy))
                        {
                            f.SetValue(c, copy);
                        }
                    }
                }
            }
            Host.Activate(clone, true);
            return clone;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(source.name) { _active = source._active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source._components.Skip(1))
            {
                // MemberwiseClone copies fields shallowly, so an array or list field of the clone
                // is the same instance as the original's; Unity copies serialized fields, giving
                // the clone its own arrays.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go._components.Add(copy);
                Host.All.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform._children)
            {
                Clone(child.gameObject, map, go.transform);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true;
        internal bool _prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);
        internal bool InScene => transform._parent != null ? transform._parent.gameObject.InScene : !_prefab;

        public T GetComponent<T>() where T : class
        {
            return _components.FirstOrDefault(c => c is T && !c._destroyed) as T;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            _components.Add(c);
            Host.All.Add(c);
            if (c is MonoBehaviour b && InScene && activeInHierarchy)
            {
                Host.Enable(b, true);
            }
            return c;
        }

        public void SetActive(bool value)
        {
            if (_active != value)
            {
                _active = value;
                Host.Activate(this, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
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
        internal bool _awoken;
        internal bool _started;

        public void Invoke(string methodName, float time)
        {
            Host.Invokes.Add((this, methodName, Host.Now + time));
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent => _parent;
        public Transform GetChild(int index) => _children[index];

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain; Unity also applies
            // each parent's rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void Rotate(float x, float y, float z)
        {
            eulerAngles += new Vector3(x, y, z);
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        /// <summary>
        /// Only world position is kept; Unity's SetParent by default also keeps world rotation and
        /// scale, which stay local values here.
        /// </summary>
        public void SetParent(Transform parent)
        {
            var world = position;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            position = world;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = Distance(current, target);
            return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) => _random.Next(min, max);
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
        public static float value => (float)_random.NextDouble();
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? _keyDown;
        internal static bool _button, _buttonDown;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => _keyDown == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && _buttonDown;
        public static bool GetMouseButton(int button) => button == 0 && _button;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first live Camera is taken; Unity's main returns an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Screen coordinates are added to the camera position as world units, with no
            // projection, unlike Unity.
            return new Ray { origin = transform.position + new Vector3(pos.x, pos.y, 0) };
        }
    }

    /// <summary>Every ray here points along +z.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Only BoxColliders are tested, as axis-aligned boxes ignoring rotation and scale;
            // Unity tests every collider in its true shape.
            var o = ray.origin;
            hit = new RaycastHit
            {
                collider = Host.Live<BoxCollider>()
                    .Where(c => Math.Abs(o.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(o.y - c.transform.position.y) <= c.size.y / 2
                        && c.transform.position.z + c.size.z / 2 >= o.z)
                    .OrderBy(c => c.transform.position.z - c.size.z / 2).FirstOrDefault()
            };
            return hit.collider != null;
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float _end;
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying => Host.Now < _end;

        public void Play()
        {
            // The end time ignores pitch; in Unity a higher pitch ends the clip sooner.
            _end = Host.Now + (clip == null ? 0 : clip.length);
        }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        /// <summary>
        /// Layer and normalizedTime are ignored; Unity uses them to pick the layer and start point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value) => _colors[propertyName] = value;
        public Color GetColor(string propertyName) => _colors.GetValueOrDefault(propertyName);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Host.Prefabs.GetValueOrDefault(path) as T;
        }
    }

    /// <summary>Stands in for the Android player's Java class: CallStatic writes the call to the log.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log(_className + "." + methodName);
        }

        public void Dispose()
        {
        }
    }
}
