// Stand-in for the Unity engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static readonly List<Object> Scene = new();
        static int lastID;
        readonly int id = ++lastID;
        public Object() { Scene.Add(this); }
        public virtual string name { get; set; }
        public int GetInstanceID() => id;
        public static T FindObjectOfType<T>() where T : Object => Scene.OfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Scene.OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public Transform transform = new();
        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            // Unity calls Awake whatever its access; this stub runs only a non-public Awake, and
            // it never schedules Start or Update, which Unity calls itself.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class MonoBehaviour : Component { }

    public class Transform { public Vector3 position; }

    public record struct Vector3(float x, float y, float z)
    {
        public float sqrMagnitude => x * x + y * y + z * z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }
}

// Only so that the plugin's using of this namespace resolves.
namespace UnityEngine.AI { public class NavMeshAgent { } }
