// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): a plain replacement of just the
// members the scripts call, so that they build and run without Unity. Engine.cs runs its frames.
// Nothing is drawn and there is no physics; transforms are not composed with their parents, so a
// world position or rotation is the local one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name, tag = "Untagged";
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent?.transform;
            parent?.transform.children.Add(transform);
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// Only the flag changes. Unity runs OnEnable or OnDisable on such a change, and this stub
        /// calls neither.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake at once when a component is added to an active object. Here Awake
            // and Start wait for the next Engine.Frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method on every behaviour of this object that has it.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A method that no behaviour has is silently skipped here. By default, Unity logs an
            // error when a message finds no receiver.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, method, value);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        public Vector3 position { get => localPosition; set => localPosition = value; }
        public Quaternion localRotation { set => eulerAngles = value.eulerAngles; }
        /// <summary>
        /// Euler angles are added here, whereas Unity composes rotations. The two agree only for
        /// turns about a single axis.
        /// </summary>
        public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool awoken;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Engine.time + time));
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Unity's isPlaying turns false when the clip ends. Here it stays true once Play has been
        /// called.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum KeyCode { Escape }
    public enum ScreenOrientation { LandscapeLeft }

    public static class Mathf { public static int FloorToInt(float f) => (int)Math.Floor(f); }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Screen { public static ScreenOrientation orientation; }
    public static class AudioListener { public static bool pause; }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    /// <summary>The start sets the key it holds for a frame.</summary>
    public static class Input
    {
        public static KeyCode? held;
        public static bool GetKey(KeyCode key) => held == key;
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.next = name;
        public static void LoadLevelAsync(string name) => Engine.next = name;

        public static void Quit()
        {
            Engine.quit = true;
            Console.WriteLine("quit");
        }
    }

    /// <summary>Keeps the ints in a small file in the working folder, so that they outlast a run.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Color color = new Color(1, 1, 1, 1); }
}
