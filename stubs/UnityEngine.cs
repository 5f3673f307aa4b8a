// Plain stand-in for the Unity engine (UnityEngine, its SceneManagement and UI parts), not the engine:
// only the members the scripts and the host call, with the engine rules the scripts rely on.
// Engine.RunFrame runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Destroys at once and only GameObjects, since the cast throws for a component; Unity
        /// defers destruction to the end of the frame and can remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Remove();
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = original.Clone();
            copy.name += "(Clone)";
            copy.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public Scene scene = SceneManager.GetActiveScene();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.roots.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return SceneManager.GetActiveScene().roots.SelectMany(r => r.Tree()).FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Each component's method is found by name and a missing receiver passes silently; Unity
        /// by default logs an error then.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
                component.Call(methodName, value);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.Where(c => c.activeSelf).SelectMany(c => c.Tree()));
        }

        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (var component in Tree().SelectMany(g => g.components).Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                component.Call("Awake");
            }
        }

        internal void Remove()
        {
            if (destroyed)
                return;
            destroyed = true;
            foreach (var component in components.Where(c => c.awoken))
                component.Call("OnDestroy");
            foreach (var child in transform.children.ToList())
                child.Remove();
            transform.siblings.Remove(this);
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.forward = transform.forward;
            foreach (var component in components)
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children)
                child.Clone().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void Call(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 forward = Vector3.forward;
        internal List<GameObject> children = new List<GameObject>();

        public Transform parent { get; private set; }
        public Vector3 right => new Vector3(forward.z, 0, -forward.x).normalized;
        internal List<GameObject> siblings => parent is null ? gameObject.scene.roots : parent.children;

        public Vector3 position
        {
            // Adds the parent's position only, ignoring parent rotation and scale, which Unity
            // applies.
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            siblings.Remove(gameObject);
            parent = newParent;
            siblings.Add(gameObject);
            if (worldPositionStays)
                position = world;
        }
    }

    public static class Engine
    {
        internal static int frame;

        public static void RunFrame()
        {
            // FixedUpdate runs exactly once per frame, just before Update; Unity runs it on a
            // fixed timestep, zero or more times per frame.
            var all = SceneManager.GetActiveScene().roots.ToList().SelectMany(r => r.Tree()).SelectMany(g => g.components).ToList();
            foreach (var component in all.Where(c => !c.started && c.gameObject.activeInHierarchy))
            {
                component.started = true;
                component.Call("Start");
            }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var component in all.Where(c => c.started && c.gameObject.activeInHierarchy))
                    component.Call(message);
            frame++;
        }
    }

    public class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName, fileName;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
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

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public Vector3 normalized => this * (1 / (float)Math.Sqrt(x * x + y * y + z * z));

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message, Object context) => Console.WriteLine(message);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public List<AudioClip> Played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public float Duration = 1;
        private DateTime born = DateTime.Now;

        /// <summary>
        /// Alive for Duration real seconds from creation; Unity's particle system simulates and
        /// stays alive while it plays or has particles.
        /// </summary>
        public bool IsAlive() => (DateTime.Now - born).TotalSeconds < Duration;
    }

    public class Collider : Component
    {
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Adds the force straight to velocity; Unity's Impulse mode divides it by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        internal List<GameObject> roots = new List<GameObject>();

        public GameObject[] GetRootGameObjects() => roots.ToArray();
    }

    public static class SceneManager
    {
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene active = new Scene();

        public static Scene GetActiveScene() => active;
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>
        /// Unloads and builds at once, where Unity finishes LoadScene in the next frame; an
        /// unregistered name throws KeyNotFoundException here, while Unity logs an error.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var root in active.roots.ToList())
                root.Remove();
            active = new Scene { name = name };
            builders[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}
