// Plain stand-in for the Unity engine, which cannot run here: only the members that this project
// calls, written from their callers. The host's side (Engine: frames, scene loads, a reset for
// tests) is not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        // The project destroys only GameObjects; they go at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects can be passed here: a component makes the cast throw, whereas
            // Unity's Destroy removes just that component.
            Engine.destroying.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A component makes this cast throw, where Unity keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = (IEnumerator)Engine.Call(this, methodName) });
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called; activation only runs Awake where it
        /// has not run yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Matches the exact name only; Unity's Find also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// An undefined tag gives null here; Unity throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        internal void Kill()
        {
            foreach (GameObject g in Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(g);
            }
            transform.parent = null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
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
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;

        public static float time
        {
            get { return (float)Engine.now; }
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return SceneManager.loadedIndex; }
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    // Counted in scaled time.
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    // The host's side, not Unity API: runs frames and scene loads, and resets the world for tests.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        internal static double now;
        // Called with the build index after each scene load, for the host to build that scene.
        public static Action<int> sceneLoaded;

        // One frame of the given length, in the engine's order. Update runs at a timeScale of 0 too.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                // One FixedUpdate runs per frame of any length, where Unity runs as many fixed
                // steps as the elapsed time holds, and none in a short frame.
                Each("FixedUpdate");
            }
            Each("Update");
            // A small margin keeps float frame lengths from missing a wait by a rounding error.
            foreach (Routine routine in routines.Where(r => !r.owner || r.at <= now + 1e-4).ToList())
            {
                Resume(routine);
            }
            Each("LateUpdate");
            destroying.ForEach(g => g.Kill());
            destroying.Clear();
        }

        public static void Reset()
        {
            objects.ToList().ForEach(g => g.Kill());
            destroying.Clear();
            routines.Clear();
            PlayerPrefs.values.Clear();
            now = 0;
            Time.timeScale = 1;
            sceneLoaded = null;
        }

        internal static void Load()
        {
            objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(g => g.Kill());
            sceneLoaded?.Invoke(SceneManager.loadedIndex);
        }

        // Awake on add or on first activation.
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in g.GetComponentsInChildren<MonoBehaviour>(false).Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        // Runs until the next wait; a routine whose owner is destroyed stops.
        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            // Unity also stops a routine when its object is deactivated; here only destruction
            // stops it.
            if (routine.owner && routine.body.MoveNext())
            {
                routine.at = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        internal static object Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(behaviour, null);
        }

        // Start before the first call; only active, enabled behaviours.
        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, method);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What was loaded last: the build index (-1 when loaded by name) and its name or index.
        public static int loadedIndex = -1;
        public static string loadedName;

        /// <summary>
        /// The scene changes at once, within this call, while Unity finishes the load in the next
        /// frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            loadedIndex = sceneBuildIndex;
            loadedName = sceneBuildIndex.ToString();
            Engine.Load();
        }

        public static void LoadScene(string sceneName)
        {
            loadedIndex = -1;
            loadedName = sceneName;
            Engine.Load();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
