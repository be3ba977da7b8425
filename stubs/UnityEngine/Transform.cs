// Stand-in for UnityEngine.Transform and RectTransform: the position, rotation and scale of a game
// object and its place in the hierarchy (parent, children).
// World pose model (simpler than Unity's): world position = parent's world position + parent's
// world rotation * localPosition; world rotation = parent's world rotation * localRotation. Scale
// is kept (localScale, lossyScale = product of the local scales) but does not move children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionField;
        internal Quaternion localRotationField = Quaternion.identity;
        internal Vector3 localScaleField = Vector3.one;

        public Transform parent
        {
            get { return parentField; }
        }

        /// <summary>Moves this object under p (null: to the root). worldPositionStays keeps the world
        /// position, rotation and (where the parent's scale allows) scale; otherwise the local values
        /// are kept. Activation changes that follow run Awake or stop coroutines.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentField)) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentField != null) parentField.children.Remove(this);
            parentField = null;
            if (p != null) AttachTo(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleField = new Vector3(SafeDiv(ws.x, ps.x, localScaleField.x), SafeDiv(ws.y, ps.y, localScaleField.y), SafeDiv(ws.z, ps.z, localScaleField.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Activation.Wake(gameObject);
            else if (was && !now) Activation.Sleep(gameObject);
        }

        static float SafeDiv(float a, float b, float fallback)
        {
            return b == 0 ? fallback : a / b;
        }

        // Links without any activation work (used while building a clone).
        internal void AttachTo(Transform p)
        {
            parentField = p;
            p.children.Add(this);
        }

        public Vector3 localPosition
        {
            get { return localPositionField; }
            set { localPositionField = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationField; }
            set { localRotationField = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleField; }
            set { localScaleField = value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); }
        }

        public Vector3 position
        {
            get { return parentField == null ? localPositionField : parentField.position + parentField.rotation * localPositionField; }
            set { localPositionField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
        }

        internal Quaternion rotation
        {
            get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
            set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>Turns by angle degrees about axis, in the object's own space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotationField = localRotationField * Quaternion.AngleAxis(angle, axis);
        }
    }

    /// <summary>The transform of a UI element (AddComponent&lt;RectTransform&gt; puts it in place of the Transform).</summary>
    public class RectTransform : Transform
    {
    }
}
