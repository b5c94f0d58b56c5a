// Stands in for the Unity engine: scene objects, components and the frame loop, with no rendering,
// physics or audio. Prefabs, scenes and art are not written: what is looked up and missing is made
// as a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// Unity's Object overloads == so that a destroyed object equals null; this stub has no such
    /// overload.
    /// </summary>
    public class Object {
        public string name;
    }

    public class GameObject : Object {
        internal readonly List<Component> _components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            // Every object gets a RectTransform here, whereas in Unity a new GameObject gets a
            // plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            Transform._roots.Add(transform);
        }

        /// <summary>
        /// The scene root of that name, made when missing.
        /// </summary>
        public static GameObject Find(string name) {
            Transform root = Transform._roots.Find(tran => tran.gameObject.name == name);
            // Unity returns null when no active object has that name, and it searches the whole
            // hierarchy, not only the roots.
            return root != null ? root.gameObject : new GameObject(name);
        }

        public void SetActive(bool value) {
            // Unity also calls OnEnable or OnDisable on the components; here only the flag
            // changes.
            activeSelf = value;
        }

        /// <summary>
        /// Adds a T when the object has none, as the unwritten prefab would carry it.
        /// </summary>
        public T GetComponent<T>() where T : Component, new() {
            T component = _components.Find(item => item is T) as T;
            // Unity returns null when the object has no such component.
            return component != null ? component : AddComponent<T>();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            _components.Add(component);
            Invoke(component, "Awake", null);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every component that has one.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            // Unity logs an error when no component has the method; here nothing happens.
            foreach ( Component component in _components.ToArray() ) {
                Invoke(component, methodName, value);
            }
        }

        internal static void Invoke(Component component, string methodName, object value) {
            for ( Type type = component.GetType(); type != null; type = type.BaseType ) {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if ( method != null ) {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                    return;
                }
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component, new() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool _started;
    }

    public class Transform : Component {
        internal static readonly List<Transform> _roots = new List<Transform>();
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount {
            get { return _children.Count; }
        }

        private List<Transform> Siblings {
            get { return parent == null ? _roots : parent._children; }
        }

        /// <summary>
        /// The child at that path, each missing step made as a blank placeholder.
        /// </summary>
        public Transform Find(string path) {
            Transform tran = this;
            foreach ( string childName in path.Split('/') ) {
                Transform child = tran._children.Find(item => item.gameObject.name == childName);
                if ( child == null ) {
                    // Unity's Find returns null for a missing child instead.
                    child = new GameObject(childName).transform;
                    child.SetParent(tran, false);
                }
                tran = child;
            }
            return tran;
        }

        public Transform GetChild(int index) {
            return _children[index];
        }

        /// <summary>
        /// worldPositionStays is ignored here, as there are no positions; Unity keeps or resets the
        /// world position according to it.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) {
            Siblings.Remove(this);
            this.parent = parent;
            Siblings.Add(this);
        }

        public void SetAsLastSibling() {
            SetSiblingIndex(Siblings.Count - 1);
        }

        public void SetSiblingIndex(int index) {
            Siblings.Remove(this);
            Siblings.Insert(index, this);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }
    }

    public static class Mathf {
        public static float Abs(float value) {
            return Math.Abs(value);
        }

        public static float Max(float a, float b) {
            return Math.Max(a, b);
        }

        public static float Clamp(float value, float min, float max) {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Clamp01(float value) {
            return Clamp(value, 0, 1);
        }

        public static float Lerp(float a, float b, float t) {
            return a + (b - a) * Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta) {
            if ( Math.Abs(target - current) <= maxDelta ) {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Whoever plays the engine sets the device's tilt.
    /// </summary>
    public static class Input {
        public static Vector3 acceleration;
    }

    public class Collision {
        public Vector3 relativeVelocity;
    }

    public class CanvasGroup : Behaviour {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class TextAsset : Object {
        public string text;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
            // No audio here.
        }
    }

    public static class Resources {
        /// <summary>
        /// A TextAsset is read from Resources/path.txt beside the running program; anything else is a
        /// blank placeholder named after the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            if ( typeof(T) == typeof(TextAsset) ) {
                // Unity gives null for a missing asset; here a missing file makes File.ReadAllText
                // throw.
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            }
            return new T { name = path };
        }
    }

    public static class EngineLoop {
        /// <summary>
        /// Calls Start once and then Update on every enabled MonoBehaviour of an active object, then
        /// advances each playing Animation.
        /// </summary>
        public static void Step(float deltaTime) {
            Time.deltaTime = deltaTime;
            foreach ( Component component in ActiveComponents() ) {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if ( behaviour != null && behaviour.enabled ) {
                    if ( behaviour._started == false ) {
                        behaviour._started = true;
                        GameObject.Invoke(behaviour, "Start", null);
                    }
                    GameObject.Invoke(behaviour, "Update", null);
                }
            }
            foreach ( Component component in ActiveComponents() ) {
                Animation animation = component as Animation;
                if ( animation != null && animation.enabled ) {
                    animation.Advance(deltaTime);
                }
            }
        }

        private static List<Component> ActiveComponents() {
            List<Component> components = new List<Component>();
            foreach ( Transform root in Transform._roots.ToArray() ) {
                Collect(root, components);
            }
            return components;
        }

        private static void Collect(Transform tran, List<Component> components) {
            if ( tran.gameObject.activeSelf ) {
                components.AddRange(tran.gameObject._components);
                for ( int i = 0; i < tran.childCount; i++ ) {
                    Collect(tran.GetChild(i), components);
                }
            }
        }
    }
}
