// Stand-in for Unity's engine, written from this project's calls, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation in a hierarchy: a child keeps its local values, so it moves and turns
    /// with its parent. There is no scale.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        internal Transform()
        {
        }

        public Transform parent { get { return _parent; } }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = parent;
            PlayerLoop.sceneChanged = true;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        /// <summary>
        /// Turns forward toward the point; a point at this very position leaves the rotation as it is.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }
    }
}
