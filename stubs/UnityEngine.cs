// A plain stand-in for the Unity engine, which is not rebuilt here: only what the game's scripts
// call and what the start needs to play the engine's part. Engine.Step is the stand-in's own loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform
        {
            // A Transform is added on first use; in Unity each GameObject has one from the start,
            // and adding a RectTransform replaces it rather than adding a second one.
            get { return this.GetComponent<Transform>() ?? this.AddComponent<Transform>(); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, whereas Unity would also run OnDisable or OnEnable.
            this.activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            component.call("Awake");
            component.call("OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag is accepted, and one matching no active object gives null, whereas Unity
            // throws for a tag that is not defined.
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return this.gameObject.GetComponent<T>();
        }

        internal void call(string method)
        {
            MethodInfo info = this.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.resume(routine);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force)
        {
            // Force times the 0.02 s step goes straight into velocity, as if the mass were 1 and
            // with no gravity or drag, unlike Unity. For example, a force of 10 held for 5 steps
            // adds 1.
            this.velocity.x += force.x * Time.fixedDeltaTime;
            this.velocity.y += force.y * Time.fixedDeltaTime;
        }

        public void AddTorque(float torque)
        {
            this.angularVelocity += torque * Time.fixedDeltaTime;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    /// <summary>
    /// The engine's loop: each step starts the components not yet started and runs FixedUpdate on
    /// every active object, then moves time on and runs each coroutine whose wait is over.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

        public static void Step()
        {
            List<Component> active = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            foreach (Component component in active.Where(c => !c.started))
            {
                component.started = true;
                component.call("Start");
            }
            foreach (Component component in active)
            {
                component.call("FixedUpdate");
            }
            Time.time += Time.fixedDeltaTime;
            foreach (IEnumerator routine in waiting.Where(w => w.Value <= Time.time).Select(w => w.Key).ToList())
            {
                waiting.Remove(routine);
                resume(routine);
            }
        }

        internal static void resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                waiting[routine] = Time.time + (wait == null ? 0f : wait.seconds);
            }
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, one key=value a line, so that saved progress
    /// outlasts a run.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> prefs
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] pair = line.Split('=');
                        if (pair.Length == 2)
                        {
                            values[pair[0]] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            save();
        }

        private static void save()
        {
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = "";

        public static void LoadLevel(string name)
        {
            // Only the name is kept; no scene is loaded and all objects stay, whereas Unity
            // replaces the scene's objects.
            loadedLevelName = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
