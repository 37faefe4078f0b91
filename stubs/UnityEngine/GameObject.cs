// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isDestroyed;
        internal bool isPrefab;

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        /// <summary>
        /// A new GameObject is in the scene, after every object made before it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        internal override bool isGone { get { return isDestroyed; } }

        /// <summary>
        /// Active when it and all its parents are active, it is in the scene (not a prefab) and not
        /// destroyed.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return !isDestroyed && activeSelf && (parent == null ? !isPrefab : parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            PlayerLoop.sceneChanged |= activeSelf != value;
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            PlayerLoop.sceneChanged = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The object's own components and those of its active descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            AddComponentsInChildren(found);
            return found.ToArray();
        }

        void AddComponentsInChildren<T>(List<T> found)
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.AddComponentsInChildren(found);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A copy of this object, its children and components, placed in the scene under parent.
        /// The copy wakes and starts like any new object.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                if (c != transform)
                {
                    copy.Attach(c.Clone());
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            isDestroyed = true;
            foreach (Transform child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }
}
