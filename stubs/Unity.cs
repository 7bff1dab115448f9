// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call,
// plus the engine's frame loop (Engine.Frame) with plain box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the few Unity members the scripts call. Engine.Frame runs Update, then gravity with
    /// landing on solid boxes, then trigger enter and exit messages, then any pending scene swap
    /// followed by Start.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Truthiness here is only a null check, while Unity's also turns false once the object has
        /// been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public int layer;
        public List<Component> parts = new();

        public GameObject(string name, Vector3 position, params Component[] components)
        {
            this.name = name;
            foreach (var c in components.Prepend(new Transform { position = position }))
            {
                c.gameObject = this;
                parts.Add(c);
            }
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => GetComponent<Transform>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component { public Vector3 position; }
    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public class Rigidbody2D : Component { public Vector2 linearVelocity; }

    /// <summary>An axis-aligned box of size around its transform.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new(1, 1);
        public bool isTrigger;

        internal bool Touches(Collider2D o) =>
            Math.Abs(transform.position.x - o.transform.position.x) < (size.x + o.size.x) / 2 &&
            Math.Abs(transform.position.y - o.transform.position.y) < (size.y + o.size.y) / 2;

        internal float Distance(Vector2 p) => new System.Numerics.Vector2(
            Math.Max(Math.Abs(p.x - transform.position.x) - size.x / 2, 0),
            Math.Max(Math.Abs(p.y - transform.position.y) - size.y / 2, 0)).Length();
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color cyan => new(0, 1, 1, 1);
    }

    public record struct LayerMask(int value)
    {
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int value) => new(value);
    }

    public class HeaderAttribute(string header) : Attribute
    {
        public string header = header;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        internal static bool quit;
        /// <summary>
        /// Unity's Quit closes the player and is ignored in the editor, but here it only sets a
        /// flag that Frame reports and then clears.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Prints a text line instead of drawing in the Scene view as Unity does.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) =>
            Console.WriteLine($"wire sphere {color} at {center} radius {radius}");
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.All<Collider2D>().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Distance(point) <= radius);
    }

    public static class Engine
    {
        const float gravity = 20;
        static HashSet<(Collider2D, Collider2D)> touching = new();

        internal static IEnumerable<T> All<T>() =>
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().objects.SelectMany(o => o.parts.OfType<T>());

        /// <summary>Calls a message method, private or not, on each script among the components.</summary>
        public static void Send(IEnumerable<Component> to, string message, params object[] args)
        {
            foreach (var b in to.OfType<MonoBehaviour>().ToList())
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }

        /// <summary>Runs one frame; returns false once Application.Quit was called.</summary>
        public static bool Frame(float deltaTime)
        {
            Send(All<Component>(), "Update");
            foreach (var rb in All<Rigidbody2D>())
            {
                var v = rb.linearVelocity with { y = rb.linearVelocity.y - gravity * deltaTime };
                var t = rb.transform;
                t.position = t.position with { x = t.position.x + v.x * deltaTime, y = t.position.y + v.y * deltaTime };
                var box = rb.GetComponent<Collider2D>();
                foreach (var floor in All<Collider2D>().Where(c => !c.isTrigger && c != box && c.Touches(box) && v.y <= 0))
                {
                    t.position = t.position with { y = floor.transform.position.y + (floor.size.y + box.size.y) / 2 };
                    v.y = 0;
                }
                rb.linearVelocity = v;
            }
            foreach (var trigger in All<Collider2D>().Where(c => c.isTrigger).ToList())
                foreach (var other in All<Collider2D>().Where(c => c != trigger).ToList())
                {
                    var now = trigger.Touches(other);
                    if (now ? touching.Add((trigger, other)) : touching.Remove((trigger, other)))
                        Send(trigger.gameObject.parts, now ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                }
            if (UnityEngine.SceneManagement.SceneManager.Load())
            {
                touching.Clear();
                Send(All<Component>(), "Start");
            }
            var running = !Application.quit;
            Application.quit = false;
            return running;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record Scene(string name, params GameObject[] objects);

    public static class SceneManager
    {
        /// <summary>Builds the build's scene of an index; set by the host program.</summary>
        public static Func<int, Scene> build;
        static Scene active = new("");
        static int? pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static bool Load()
        {
            if (pending is not int index) return false;
            active = build(index);
            pending = null;
            return true;
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute(string oldName) : Attribute
    {
        public string oldName = oldName;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }

    public class Image : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour { public string text; }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public readonly record struct CallbackContext(bool performed, Vector2 value = default)
        {
            /// <summary>
            /// Here canceled is just the opposite of performed, while in Unity the started phase
            /// has both false.
            /// </summary>
            public bool canceled => !performed;
            public T ReadValue<T>() => (T)(object)value;
        }
    }
}
