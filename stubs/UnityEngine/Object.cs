// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts
    /// to false, as in Unity.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool isGone { get { return false; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isGone;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Removes a GameObject with its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Copies a GameObject with its children and components into the scene at that place.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject copy = ((GameObject)(Object)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Components of T on objects active in the hierarchy, enabled or not, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (Component c in PlayerLoop.LiveComponents())
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }
}
