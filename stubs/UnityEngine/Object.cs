// Stand-in for the Unity engine, written for the scripts in src/: its objects and components,
// with only the members that they call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>Copies the prefab and its components; what pointed into the prefab points into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject prefab = (GameObject) original;
            GameObject copy = (GameObject) prefab.MemberwiseClone();
            copy.components = prefab.components.Select(c => (Component) c.MemberwiseClone()).ToList();
            foreach (Component c in copy.components) {
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = f.GetValue(c);
                        int i = prefab.components.IndexOf(value as Component);
                        if (value == prefab) f.SetValue(c, copy);
                        else if (i >= 0) f.SetValue(c, copy.components[i]);
                    }
                }
            }
            copy.transform.position = position;
            Engine.live.Add(copy);
            Engine.Send(copy, "Awake");
            return copy;
        }

        /// <summary>The object leaves the scene and gets no more calls.</summary>
        public static void Destroy(Object obj) {
            Engine.live.Remove((GameObject) obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            Engine.kept.Add((GameObject) target);
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Engine.Live<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform {
            get { return GetComponent<Transform>(); }
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Adds without awakening: a scene is awakened once it is made.</summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider2D : Component {
        public Vector3 size;
    }

    public class Sprite : Object {
    }

    public class Texture2D : Object {
    }

    public class GUIStyle {
    }
}
