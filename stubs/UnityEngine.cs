// Stand-in for the Unity engine: only the members the game calls, plus Engine, the host's side (frames,
// keys, the scene asked for). Nothing is rendered: positions are stored as given, textures stay blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: the behaviours of the scene, their coroutines and Invoke timers, the key
    /// held down for the next frame and the last scene asked for.
    /// </summary>
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        public static KeyCode? keyDown;
        public static string sceneAsked;

        /// <summary>
        /// Drops the last scene's behaviours, as loading a scene does, before the host builds the next.
        /// </summary>
        public static void NewScene()
        {
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            keyDown = null;
            sceneAsked = null;
        }

        /// <summary>
        /// One frame: Start once and Update on the behaviours of active objects, then the coroutines
        /// and the due Invoke calls.
        /// </summary>
        public static void Step()
        {
            IEnumerator[] running = coroutines.ToArray();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start", null, out _);
                    }
                    behaviour.Call("Update", null, out _);
                }
            }
            foreach (IEnumerator routine in running)
            {
                // Every running coroutine resumes once a frame, whatever it yielded. Unity would
                // instead hold it through a WaitForSeconds or until a nested routine ends.
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
            Time.time += Time.deltaTime;
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.due <= Time.time)
                {
                    invokes.Remove(invoke);
                    invoke.owner.Call(invoke.method, null, out _);
                }
            }
            keyDown = null;
        }
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        /// <summary>
        /// Copies the original's GameObject with its components and children. References and arrays
        /// inside the copy that pointed into the original point into the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject ?? (original as Component).gameObject, copies);
            copy.transform.SetParent(parent, worldPositionStays);
            foreach (Object component in copies.Values.Where(c => c is Component && !(c is Transform)))
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object reference && copies.ContainsKey(reference))
                        {
                            field.SetValue(component, copies[reference]);
                        }
                        else if (value is Array array)
                        {
                            Array items = (Array)array.Clone();
                            for (int i = 0; i < items.Length; i++)
                            {
                                if (items.GetValue(i) is Object item && copies.ContainsKey(item))
                                {
                                    items.SetValue(copies[item], i);
                                }
                            }
                            field.SetValue(component, items);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            // The copy keeps the source's name, whereas Unity adds "(Clone)" to the copied
            // object's name.
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copy.transform.position = source.transform.position;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                copies[component] = copy.Add((Component)component.MemberwiseClone());
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform, true);
            }
            return copy;
        }

        /// <summary>
        /// Only a component is removed, and at once. A GameObject passed here is left in place,
        /// whereas Unity destroys either kind at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Engine.behaviours.Remove(component as MonoBehaviour);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Unlike Unity, no Awake or OnEnable runs when a behaviour is added. Its Start waits for
        /// the next frame in which its object is active in the hierarchy.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return Add(new T());
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.started = false;
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the named method on each behaviour of this object that has it, with the value
        /// converted to its parameter.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= behaviour.Call(methodName, value, out _);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        /// <summary>
        /// worldPositionStays is ignored. Positions are stored as given and are never made relative
        /// to the parent as in Unity.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls a method of this behaviour by name, as the engine does; false when it has none.
        /// </summary>
        internal bool Call(string methodName, object value, out object result)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            result = null;
            if (method == null)
            {
                return false;
            }
            Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
            // The value is converted to the first parameter's type with the invariant culture,
            // which Unity's SendMessage does not do. For a parameterless method the value is
            // dropped.
            object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0], CultureInfo.InvariantCulture) };
            result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        public void StartCoroutine(string methodName)
        {
            Call(methodName, null, out object routine);
            StartCoroutine((IEnumerator)routine);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the engine resumes it once a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class Material
    {
        public Color color;
    }

    public class LineRenderer : Component
    {
        public Material material = new Material();
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public string ToString(string format)
        {
            return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ")";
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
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

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, or else the program's own folder.
        /// </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? AppContext.BaseDirectory;

        public static string identifier => "com.example.dots";
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the persistent data folder, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string file;
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (path != file)
            {
                file = path;
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return values;
        }

        private static void Set(string key, IFormattable value)
        {
            Values()[key] = value.ToString(null, CultureInfo.InvariantCulture);
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values().TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A Sprite named by its path when a file of that name is in the program's Resources folder.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            return Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0 ? new Sprite { name = path } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keyDown == key;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// Every frame lasts a fixed 1/60 s here, whereas Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;

        public static float smoothDeltaTime => deltaTime;
    }

    public class WaitForEndOfFrame
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Component
    {
        public string text;
        public int fontSize;
        public Color color;
        public bool raycastTarget;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Only the name is recorded for the host to read. Unlike Unity, no scene is loaded and
            // the current behaviours keep running.
            Engine.sceneAsked = sceneName;
        }
    }
}
