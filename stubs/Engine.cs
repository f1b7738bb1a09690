// Stand-in for the UnityEngine core, which is not on these machines: objects and their components,
// messages, scenes, time, saves, resources and input, with only the members that src/ calls.
// Host (Host.cs) runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object reads as null, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Host.Clone((GameObject)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unity can also clone a component by copying its object, and then returns the copy's
            // component; this stub takes only a GameObject, so any other argument fails the cast.
            return (T)(Object)Host.Clone((GameObject)(Object)original, position);
        }

        /// <summary>
        /// Unity destroys an object at the end of the current frame; here it goes at once and reads
        /// as null from the next line on.
        /// </summary>
        public static void Destroy(Object obj) => Host.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Host.loading)
            {
                Host.Activate(this, value);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Host.loading && activeInHierarchy)
            {
                Host.Wake(behaviour);
            }
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // Unity's SendMessage by default logs an error when no component has the method; here
            // a missing method is skipped without a word.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Send(behaviour, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Host.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Positions follow the parent by translation alone: position is the parent's plus localPosition.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 right
        {
            get
            {
                double angle = eulerAngles.z * Math.PI / 180;
                return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0f);
            }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        // Host side: read the children back.
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Kept in a plain file in the working folder, so the saves outlive the program; a missing key
    /// reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> _values;

        static Dictionary<string, int> Values => _values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            // Unity keeps changes in memory until Save or quit; this stub rewrites the whole file
            // on every SetInt.
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class TextAsset : Object
    {
        public readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>
        /// A text file in the Resources folder beside the program loads as a TextAsset; anything
        /// else is a prefab whose art is not here, and loads as a blank placeholder named after the
        /// path, outside the scene.
        /// </summary>
        public static Object Load(string path)
        {
            string[] found = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            if (found.Length > 0)
            {
                // Unity returns null when nothing lies at the path; this stub returns a
                // placeholder object instead.
                return new TextAsset(File.ReadAllText(found[0])) { name = path };
            }
            GameObject placeholder = new GameObject(path);
            Host.objects.Remove(placeholder);
            return placeholder;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // Both take effect at the end of the frame.
        public static void LoadLevel(int index) => Host.pending = index;
        public static void LoadLevel(string name) => Host.pending = Host.scenes.FindIndex(scene => scene.name == name);
    }

    public enum KeyCode
    {
        A = 97,
        D = 100
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the window's pixel size; this stub fixes 1280 by 720, which
        /// Renderer.isVisible uses for the view's width.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
