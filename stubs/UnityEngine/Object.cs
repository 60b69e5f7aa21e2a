// Stand-in for the Unity engine: the base of every engine object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of objects and components: false once destroyed, destroyed at the end of the frame,
    /// found among active objects, and copied with their whole hierarchy.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object value)
        {
            return value is not null && !value.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroyed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Copies the original's hierarchy with its components and their serialized fields; fields
        /// that point into the hierarchy point into the copy. The copy's root is active.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();

            foreach (GameObject from in Engine.Objects.Where(o => o.transform.IsChildOf(source.transform)).ToList())
            {
                GameObject to = new GameObject(from == source ? from.name + "(Clone)" : from.name, from.transform.GetType()) { layer = from.layer };
                to.active = false;
                copies[from] = to;

                foreach (Component component in from.components)
                {
                    copies[component] = component is Transform ? to.transform : to.AddComponent(component.GetType());
                }
            }

            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly))
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                        }
                    }
                }
            }

            // The copy's root is always active here, unlike Unity, whose clone keeps the
            // original's active state.
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is GameObject))
            {
                ((GameObject)pair.Value).active = pair.Key == source || ((GameObject)pair.Key).active;
            }

            GameObject root = (GameObject)copies[source];
            root.transform.parent = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            Engine.Wake();

            return (T)copies[original];
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array[i], copies), i);
                }
                return copy;
            }

            return value is Object obj && copies.TryGetValue(obj, out Object mapped) ? mapped : value;
        }
    }
}
