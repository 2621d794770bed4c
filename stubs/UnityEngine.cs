// Stand-in for the Unity engine: only the members the game calls, run in one process without a
// renderer or sound device. Objects live in a plain list (the "scene"); Resources reads files
// from the Resources folder beside the assemblies and builds prefabs through Prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        bool m_destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_destroyed;
            bool bNull = (object)b == null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name without "(Clone)", and an argument that
        /// is not a GameObject fails the cast instead of being cloned.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, copies);
            // A field that points inside the copied hierarchy points at the copy.
            Object Map(Object obj) => (object)obj != null && copies.TryGetValue(obj, out Object mapped) ? mapped : obj;
            foreach (Object item in copies.Values.Where(c => c is Component))
            {
                for (Type type = item.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(item);
                        if (value is Object obj)
                        {
                            field.SetValue(item, Map(obj));
                        }
                        else if (value is Object[] array)
                        {
                            Array mapped = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                mapped.SetValue(Map(array[i]), i);
                            }
                            field.SetValue(item, mapped);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.m_components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.m_components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.m_children)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// Destruction is immediate here, while Unity's Destroy waits until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.m_destroyed = true;
            if (obj is GameObject go)
            {
                go.m_components.ForEach(c => c.m_destroyed = true);
                go.transform.m_children.ForEach(child => Destroy(child.gameObject));
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType<Component>().LastOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Inactive objects are included here, unlike Unity's FindObjectsOfType, which skips them
        /// by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return s_scene.Where(go => go != null).SelectMany(go => go.m_components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            s_scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity's AddComponent.
        /// </summary>
        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        /// <summary>
        /// A method no component has is ignored silently, whereas Unity by default logs an error
        /// for a message without a receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in m_components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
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
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => m_children.Count;

        public Transform parent
        {
            get { return m_parent; }
            // Keeps localPosition as it is, unlike Unity, whose parent setter keeps the world
            // position.
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                m_parent?.m_children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Equality is exact per component, unlike Unity's Vector3 ==, which allows a small tolerance.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory only, whereas Unity's PlayerPrefs keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return s_ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_ints[key] = value;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                // A prefab is an asset, not a scene object: what building it added to the scene
                // is taken out again.
                int count = Object.s_scene.Count;
                GameObject prefab = Prefabs.Load(path);
                Object.s_scene.RemoveRange(count, Object.s_scene.Count - count);
                return prefab as T;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new Texture2D();
            asset.name = Path.GetFileName(path);
            return asset as T;
        }
    }
}
