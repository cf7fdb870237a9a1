// Stand-in for the game engine (not the engine itself): its object model, only the members that
// the game's scripts, the waypoint replacement, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal int scene = EngineLoop.scene;

        // An object of a scene that EngineLoop.Reset has ended counts as false, as a destroyed one does.
        public static implicit operator bool(Object o) => o is not null && o.scene == EngineLoop.scene;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies only the original's own components, shallowly, and none of its children,
            // whereas Unity clones the whole hierarchy.
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.scene = EngineLoop.scene;
                if (clone is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.Attach(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            if (component is Transform t)
            {
                transform = t;
            }
            else
            {
                components.Add(component);
            }
            if (active && component is MonoBehaviour b)
            {
                b.Wake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Also searches inactive children, unlike Unity's default, which returns only components
        /// on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // Activation wakes the behaviours that wait for it; deactivation stops their coroutines.
        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value)
                {
                    b.Wake();
                }
                else
                {
                    b.StopAllCoroutines();
                }
            }
        }

        /// <summary>
        /// A method no behaviour has is skipped silently here, while Unity's default SendMessage
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                b.Call(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, unlike Unity's
        /// SetParent, which keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        public void LookAt(Transform target)
        {
            localRotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
        public Vector2 offsetMin, offsetMax;
    }
}
