// Plain stand-in for the Unity engine: objects, components, the frame loop, time, log, camera and audio.
// Only what the game's scripts use, and the frame call that the host makes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public virtual string name { get; set; }

        // Components of the scene's objects of the given type, as an array of that type
        public static Object[] FindObjectsOfType(Type type) {
            var found = new List<Object>();
            foreach(var gameObject in Engine.Objects) {
                found.AddRange(gameObject.components.FindAll(type.IsInstanceOfType));
            }
            var array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        // Adds the component and calls its Awake
        public Component AddComponent(Type type) {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if(component is Transform t) {
                transform = t;
            }
            components.Add(component);
            // Awake runs here even on an inactive object, unlike Unity, which waits until the
            // object is first activated.
            Engine.Call(component, "Awake");
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    public class Transform : Component {
        public Vector3 position;

        public void Translate(float x, float y, float z) {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    // The host's side of the engine: the scene's objects and the frame call
    public static class Engine {
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        // One frame: Start for behaviours not started yet, then Update, on active objects
        public static void RunFrame(float deltaTime) {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach(var gameObject in Objects.ToArray()) {
                foreach(var component in gameObject.components) {
                    if(gameObject.activeSelf && component is MonoBehaviour behaviour) {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach(var behaviour in behaviours.FindAll(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach(var behaviour in behaviours) {
                if(behaviour.gameObject.activeSelf) {
                    Call(behaviour, "Update");
                }
            }
            Input.KeysDown.Clear();
        }

        internal static void Call(Component component, string method) {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public class Camera : Behaviour {
        public Color backgroundColor;

        // The first camera of the scene
        public static Camera main {
            get {
                var cameras = Object.FindObjectsOfType(typeof(Camera));
                return cameras.Length > 0 ? (Camera)cameras[0] : null;
            }
        }
    }

    public class SpriteRenderer : Component {
        public Color color;
    }

    public class AudioClip : Object {
        public float length;                                        // Seconds

        public AudioClip(string name, float length) {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        private float _end;                                         // Time at which the clip has run

        public bool isPlaying => clip != null && Time.time < _end;

        public void Play() {
            _end = Time.time + clip.length;
        }
    }
}
