// Stand-in for the Unity engine: position, rotation and scale, which follow the parent.
namespace UnityEngine
{
    /// <summary>
    /// Where an object stands; the world position and rotation follow the parent.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;

        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                _parent = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => _parent ? _parent.position + _parent.rotation * _localPosition : _localPosition;
            set => _localPosition = _parent ? new Quaternion(-_parent.rotation.angle) * (value - _parent.position) : value;
        }

        public Quaternion rotation
        {
            get => _parent ? _parent.rotation * _localRotation : _localRotation;
            set => _localRotation = _parent ? new Quaternion(value.angle - _parent.rotation.angle) : value;
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            _localRotation *= new Quaternion(zAngle);
        }

        internal bool IsChildOf(Transform ancestor)
        {
            return this == ancestor || (_parent && _parent.IsChildOf(ancestor));
        }
    }
}
