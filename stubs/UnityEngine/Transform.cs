// Stand-in for the Unity engine's Transform and RectTransform: a pose relative to the parent
// (scale is kept but does not move children), children in creation order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 position
        {
            // Parent scale is ignored here, unlike Unity, where a parent's scale also moves the
            // child's world position.
            get { return parentField == null ? local : parentField.position + parentField.rotation * local; }
            set { local = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
        }
        public Quaternion rotation
        {
            get { return parentField == null ? localRot : parentField.rotation * localRot; }
            set { localRot = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Transform parent { get { return parentField; } set { SetParent(value); } }
        public void SetParent(Transform newParent)
        {
            Vector3 p = position; Quaternion r = rotation;
            if (parentField != null) parentField.children.Remove(this);
            parentField = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = p; rotation = r;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}
