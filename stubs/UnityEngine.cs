// Stand-in for the Unity engine, the game's host: its objects, components and messages as the
// game's scripts call them. Not the engine: nothing is drawn, played or simulated. One member is
// the stand-in's own: MonoBehaviour.RunFrame, which runs one frame of the engine's loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A copy of the GameObject (name, tag) at the given place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Awake and OnEnable run at once when the object is active, else at its first activation.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Depth first, on active objects only.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool inActiveParent = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (inActiveParent)
            {
                Notify(value);
            }
        }

        // OnEnable or OnDisable through this object and its active children.
        private void Notify(bool enable)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (enable) behaviour.Enable(); else behaviour.Disable();
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.activeSelf) child.Notify(enable);
            }
        }

        /// <summary>Calls the named method on each behaviour of an active object, whatever its access.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Setting it keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        private static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        private readonly Dictionary<IEnumerator, float> coroutines = new Dictionary<IEnumerator, float>();
        private bool awoken;
        private bool started;

        /// <summary>
        /// Stand-in only: one frame. Time moves on by the step, Start runs once and then Update on
        /// each active behaviour, and coroutines whose wait is over go on.
        /// </summary>
        public static void RunFrame(float step)
        {
            Time.time += step;
            List<MonoBehaviour> running = awake.Where(b => b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in running.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.Send("Update");
            }
            foreach (MonoBehaviour behaviour in running)
            {
                foreach (KeyValuePair<IEnumerator, float> coroutine in behaviour.coroutines.ToList())
                {
                    if (Time.time >= coroutine.Value && behaviour.coroutines.ContainsKey(coroutine.Key))
                    {
                        behaviour.Step(coroutine.Key);
                    }
                }
            }
        }

        // The objects of the scene before are dropped on loading a scene.
        internal static void DropAll()
        {
            awake.Clear();
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Step(routine);
        }

        // Runs to the next yield; a coroutine whose object was deactivated meanwhile stops.
        private void Step(IEnumerator routine)
        {
            if (routine.MoveNext() && gameObject.activeInHierarchy)
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines[routine] = Time.time + (wait == null ? 0f : wait.seconds);
            }
            else
            {
                coroutines.Remove(routine);
            }
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                awake.Add(this);
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Disable()
        {
            coroutines.Clear();
            Send("OnDisable");
        }

        internal void Send(string message, object value = null)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
}
