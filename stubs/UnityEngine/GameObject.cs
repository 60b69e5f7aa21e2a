// Stand-in for the Unity engine: an object of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A scene object with a Transform (a RectTransform when asked for) and its components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.Objects.Add(this);

            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Deactivating stops the coroutines of every script below; activating wakes them.
        /// </summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, which sends OnEnable or OnDisable to the scripts when the active state
            // changes, this stub only flips the flag, stops coroutines on deactivation and wakes
            // scripts.
            active = value;

            if (!value)
            {
                foreach (MonoBehaviour script in Engine.ScriptsUnder(transform))
                {
                    script.StopAllCoroutines();
                }
            }

            Engine.Wake();
        }
    }
}
