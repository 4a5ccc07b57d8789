// A plain stand-in for the Unity engine, not a rebuild: only the members that src/ and the example
// call, under Unity's names, with the little behaviour the scripts need. Host is the host's part: the
// scene's objects and the frame loop.
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public class SerializeField : System.Attribute { }

    public enum KeyCode { Space }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.1 seconds a frame, unlike Unity, where it is the measured frame time.
        /// </summary>
        public static float deltaTime => 0.1f;
        public static int frameCount;
    }

    public static class Input
    {
        internal static string[] held = { }, before = { };
        public static bool GetKey(string name) => System.Array.IndexOf(held, name) >= 0;
        public static bool GetKeyDown(KeyCode key) => GetKey(key.ToString().ToLower()) && System.Array.IndexOf(before, key.ToString().ToLower()) < 0;
        /// <summary>
        /// Returns only -1, 0 or 1 at once, unlike Unity, which ramps keyboard axes by the input
        /// manager's sensitivity and gravity.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Horizontal" ? Axis("right", "left") : Axis("up", "down");
        static float Axis(string plus, string minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the editor's scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class Object
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
        internal List<Component> GetComponents() => new List<Component>(components);
        /// <summary>
        /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        const float Rad = System.MathF.PI / 180;

        public Vector3 forward
        {
            get
            {
                float x = eulerAngles.x * Rad, y = eulerAngles.y * Rad;
                return new Vector3(System.MathF.Sin(y) * System.MathF.Cos(x), -System.MathF.Sin(x), System.MathF.Cos(y) * System.MathF.Cos(x));
            }
            set
            {
                float length = Vector3.Distance(value, Vector3.zero);
                eulerAngles = new Vector3(-System.MathF.Asin(value.y / length) / Rad, System.MathF.Atan2(value.x, value.z) / Rad, 0);
            }
        }

        public Vector3 right => new Vector3(System.MathF.Cos(eulerAngles.y * Rad), 0, -System.MathF.Sin(eulerAngles.y * Rad));
        /// <summary>
        /// Ignores worldUp and always leaves roll at zero, unlike Unity, which rolls the transform
        /// to match the up vector.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => forward = worldPosition - position;
    }

    public class Camera : Component
    {
        public static Camera main => Host.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        // The last state played; there are no clips.
        public string state;
        /// <summary>
        /// Only records the name; no clip is played, unlike Unity.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Contains(Vector3 p) =>
            Mathf.Abs(p.x - transform.position.x) <= size.x / 2 && Mathf.Abs(p.y - transform.position.y) <= size.y / 2 &&
            Mathf.Abs(p.z - transform.position.z) <= size.z / 2;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the full motion with no collision, slope or step handling, unlike Unity.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public struct LayerMask
    {
        int value;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Interactable" };
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Only BoxCollider objects can be hit, and inactive objects are skipped, unlike Unity,
        /// which tests every collider type.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            direction *= 1 / Vector3.Distance(direction, Vector3.zero);
            foreach (GameObject o in Host.objects)
            {
                BoxCollider box = o.GetComponent<BoxCollider>();
                if (box == null || !o.activeSelf || (layerMask & (1 << o.layer)) == 0)
                {
                    continue;
                }

                // The ray's entry into the box; a ray that starts inside hits nothing, as in Unity.
                float[] from = { origin.x, origin.y, origin.z }, along = { direction.x, direction.y, direction.z };
                float[] centre = { o.transform.position.x, o.transform.position.y, o.transform.position.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (centre[i] - half[i] - from[i]) / along[i], t2 = (centre[i] + half[i] - from[i]) / along[i];
                    enter = System.MathF.Max(enter, System.MathF.Min(t1, t2));
                    exit = System.MathF.Min(exit, System.MathF.Max(t1, t2));
                }

                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = o.transform;
                }
            }

            return hitInfo.transform != null;
        }
    }

    /// <summary>The host's part: the scene's objects and the frame loop.</summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        public static bool quit;

        /// <summary>Starts on an empty scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            inside.Clear();
            quit = false;
            Input.held = Input.before = new string[0];
            SceneManagement.SceneManager.LoadScene("SampleScene");
        }

        /// <summary>Sets a field, serialized or not, by name, as a scene file would.</summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>Runs one frame with these keys held.</summary>
        public static void Frame(params string[] keys)
        {
            Time.frameCount++;
            Input.before = Input.held;
            Input.held = keys;
            List<GameObject> active = objects.FindAll(o => o.activeSelf);
            foreach (GameObject o in active)
            {
                foreach (Component c in o.GetComponents())
                {
                    if (c is MonoBehaviour b && !b.started)
                    {
                        b.started = true;
                        Send(o, b, "Start", null);
                    }
                }
            }

            foreach (GameObject o in active)
            {
                Send(o, null, "Update", null);
            }

            foreach (GameObject o in active)
            {
                CharacterController mover = o.GetComponent<CharacterController>();
                if (mover == null)
                {
                    continue;
                }

                foreach (GameObject t in active)
                {
                    BoxCollider box = t.GetComponent<BoxCollider>();
                    if (box == null || !box.isTrigger)
                    {
                        continue;
                    }

                    // Add and Remove are true only when the mover has just entered or left.
                    if (box.Contains(o.transform.position) ? inside.Add((mover, box)) : inside.Remove((mover, box)))
                    {
                        Send(t, null, inside.Contains((mover, box)) ? "OnTriggerEnter" : "OnTriggerExit", mover);
                    }
                }
            }

            Thread.Sleep((int)(Time.deltaTime * 1000));
        }

        // Calls a message on one MonoBehaviour, or on all of the object's, by name, with or without its parameter.
        static void Send(GameObject o, MonoBehaviour only, string message, object argument)
        {
            foreach (Component c in o.GetComponents())
            {
                if (!(c is MonoBehaviour) || (only != null && c != only))
                {
                    continue;
                }

                MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { argument });
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>
        /// Only renames the active scene; every object stays, unlike Unity, which unloads the
        /// current scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) => active.name = sceneName;
        public static Scene GetActiveScene() => active;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
