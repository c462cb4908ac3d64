// Stand-in for the game engine (not the engine itself): its objects, components, behaviours and
// transforms, written from how src/ calls them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns: copying, destroying and finding objects.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies an object with all its components and their field values into the scene; a field
        /// that pointed at the original or one of its components points at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var copies = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Component clone in copy.components)
            {
                for (System.Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value != null && copies.TryGetValue(value, out object mapped)) field.SetValue(clone, mapped);
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Removes the object at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Host.destroys.Add(((GameObject)obj, Host.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in Host.scene)
            {
                T found = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// An object of the scene: a tag, a transform and a list of components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// A new object belongs to the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the host sends it Awake, Start, FixedUpdate, Update and the contact messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.time + time));
        }

        public void CancelInvoke()
        {
            Host.invokes.RemoveAll(invoke => invoke.target == this);
        }
    }

    /// <summary>
    /// Position, scale and rotation; a child keeps its world position when parented and then moves
    /// and mirrors with its parent.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 localPosition;
        private Transform parentTransform;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 scale = parentTransform.localScale;
                return parentTransform.position + new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parentTransform.position, scale = parentTransform.localScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);
    }

    /// <summary>
    /// Marks a private field that the scene sets.
    /// </summary>
    public class SerializeField : System.Attribute
    {
    }

    /// <summary>
    /// Marks a public field that the scene does not show.
    /// </summary>
    public class HideInInspector : System.Attribute
    {
    }
}
