// A plain stand-in for the Unity engine and its UI and TextMeshPro packages, not Unity itself:
// only the members that src/ and the start call, with a simple frame of updates and box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }
    public class Transform : Component { public Vector3 position; }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class Collider2D : Component { public Vector2 size; public bool isTrigger; }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class GameObject
    {
        // Every object of the loaded scene, in the order laid out.
        public static List<GameObject> All = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public GameObject parent;
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        /// <summary>
        /// Only the flag changes in this stub, whereas Unity would also call OnEnable or OnDisable
        /// on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => All.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public enum KeyCode { P, Escape, Alpha1, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    public static class Input
    {
        // Set by the start: the keys held this frame and the axes of the Input Manager.
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => Keys.Contains(key);
        public static float GetAxisRaw(string axisName) => Axes[axisName];
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time { public static float timeScale = 1f; }
    /// <summary>
    /// Quit here only sets the flag that the start's loop checks, whereas Unity closes the running
    /// player.
    /// </summary>
    public static class Application { public static bool hasQuit; public static void Quit() => hasQuit = true; }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Errors go to standard output with an "Error: " prefix in this stub, whereas Unity writes
        /// them to its console log.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Engine
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<T> Active<T>() => GameObject.All.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        // Messages are found by name whatever their access, as Unity does.
        static void Send(Component component, string message, params object[] args) =>
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);

        public static void Frame()
        {
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "Update");
            foreach (var body in Active<Rigidbody2D>())
            {
                ref var position = ref body.transform.position;
                position.x += body.velocity.x * 0.02f * Time.timeScale;
                position.y += body.velocity.y * 0.02f * Time.timeScale;
                var box = body.GetComponent<Collider2D>();
                foreach (var other in Active<Collider2D>().Where(c => c != box))
                {
                    var at = other.transform.position;
                    var dx = (box.size.x + other.size.x) / 2 - Math.Abs(position.x - at.x);
                    var dy = (box.size.y + other.size.y) / 2 - Math.Abs(position.y - at.y);
                    if (dx <= 0 || dy <= 0)
                    {
                        touching.Remove((box, other));
                    }
                    else if (other.isTrigger)
                    {
                        // Only the trigger's behaviours get OnTriggerEnter2D in this stub, and the
                        // moving body's do not, whereas Unity sends the message to both objects.
                        if (touching.Add((box, other)))
                            foreach (var behaviour in other.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter2D", box);
                    }
                    else if (dx < dy)
                    {
                        Bounce(ref position.x, ref body.velocity.x, at.x, dx);
                    }
                    else
                    {
                        Bounce(ref position.y, ref body.velocity.y, at.y, dy);
                    }
                }
            }
            LoadPending();
        }

        // Turns a body back out of a solid box along one axis.
        static void Bounce(ref float position, ref float velocity, float other, float overlap)
        {
            var side = position < other ? -1 : 1;
            position += side * overlap;
            // A solid box here always reflects the velocity along the axis of least overlap and
            // keeps its size, whereas in Unity the bounce depends on the physics material.
            velocity = side * Math.Abs(velocity);
        }

        // A scene load takes effect here, at the end of the frame.
        public static void LoadPending()
        {
            if (SceneManager.pending < 0) return;
            GameObject.All.Clear();
            touching.Clear();
            SceneManager.Scenes[SceneManager.current = SceneManager.pending]();
            SceneManager.pending = -1;
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "Awake");
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "Start");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The start registers a builder for each build index.
        public static Action[] Scenes;
        public static int current = -1, pending = -1;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component { public Action onClick; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
