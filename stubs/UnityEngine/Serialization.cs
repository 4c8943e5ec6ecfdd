/*
 * Stands in for Unity's serialization, headless: the host sets fields as a scene file gives them,
 * and Instantiate copies an object's fields, pointing references inside the copied hierarchy at
 * their counterparts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.PlayerLoop;

namespace UnityEngine.Serialization
{
    /** Field wiring and copying. */
    public static class Serialized
    {
        /// <summary>Sets the object's field of that name, as the scene file would, and returns the object.</summary>
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
            return target;
        }

        /// <summary>The instance fields of the type and its bases that a copy keeps.</summary>
        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>Copies the object with its children and components, places it, then wakes it.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Clone(original, null, copies);
            foreach (var (from, to) in copies)
            {
                foreach (var field in Fields(from.GetType()))
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value is Object o && copies.TryGetValue(o, out var counterpart) ? counterpart : value is Array array ? array.Clone() : value);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Loop.Wake(copy);
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.transform.SetParent(parent);
            copies[original] = copy;
            foreach (var component in original._components)
            {
                var counterpart = component.GetType() == typeof(Transform) ? copy.transform : (Component)Activator.CreateInstance(component.GetType(), true);
                if (counterpart != copy.transform)
                {
                    copy.Attach(counterpart);
                }
                copies[component] = counterpart;
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }
}
