/*
 * Stands in for Unity's object model, headless: objects, components, the hierarchy, the messages'
 * entry points and the attributes that src/ uses. Transforms keep world values: a child does not
 * move with its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;
using UnityEngine.Serialization;

namespace UnityEngine
{
    /** Base of everything the engine keeps: a name, copying and destroying. */
    public class Object
    {
        /// <summary>The object's name.</summary>
        public string name { get; set; }

        /// <summary>Copies the object, its children and their components, then wakes the copy.</summary>
        public static GameObject Instantiate(GameObject original) => Serialized.Copy(original, original.transform.position, original.transform.rotation);

        /// <summary>Copies the object and puts the copy at the position and rotation before it wakes.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Serialized.Copy(original, position, rotation);

        /// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Loop.Destroy(obj);
    }

    /** A thing in the scene: a list of components, the first of them its Transform. */
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _prefab;
        [SerializeField] private bool _active = true;

        /// <summary>Creates an active object with a Transform, in the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Loop.Add(this);
        }

        /// <summary>The tag that CompareTag and FindGameObjectsWithTag match.</summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>The physics layer, 0 to 31.</summary>
        public int layer { get; set; }

        public Transform transform => (Transform)_components[0];
        public bool activeSelf => _active;

        /// <summary>Active itself and under active parents, and not a prefab.</summary>
        public bool activeInHierarchy => _active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !_prefab);

        /// <summary>Turns the object on or off; turning it on wakes what has not woken yet.</summary>
        public void SetActive(bool value)
        {
            _active = value;
            Loop.Wake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        /// <summary>Adds the required components first, then the component, which wakes if the object is active.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!_components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Loop.Wake(this);
            return component;
        }

        /// <summary>Adds a component with no message; a Transform replaces the one there.</summary>
        internal void Attach(Component component)
        {
            component._gameObject = this;
            if (component is Transform transform && _components.Count > 0)
            {
                var old = this.transform;
                transform.position = old.position;
                transform.SetParent(old.parent);
                old.SetParent(null);
                _components[0] = transform;
            }
            else
            {
                _components.Add(component);
            }
        }

        /// <summary>The first active object in the scene with this name, or null.</summary>
        public static GameObject Find(string name) => Loop.Live().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Loop.Live().Where(o => o.CompareTag(tag)).ToArray();
    }

    /** A part of a GameObject. */
    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => _gameObject.CompareTag(tag);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    /** A script: the engine calls its Awake, Start, FixedUpdate, Update and physics messages. */
    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;
    }

    /** A data asset that lives outside the scene. */
    public class ScriptableObject : Object
    {
        /// <summary>Creates an instance of the asset type.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /** Place, turn and size of an object, and its place in the hierarchy. */
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform _parent;
        [NonSerialized] private readonly List<Transform> _children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent => _parent;

        public void SetParent(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        /// <summary>The children, in order.</summary>
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
    }

    /** The Transform of a UI element. */
    public class RectTransform : Transform
    {
    }

    /** An image that sprites and UI images draw. */
    public class Sprite : Object
    {
    }

    /** Shows a field in the inspector and keeps it in the scene file. */
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /** A heading above fields in the inspector. */
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /** Makes AddComponent add the named component first. */
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    /** Lists an asset type in the editor's create menu. */
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
    }
}
