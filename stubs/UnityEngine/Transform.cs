// Stand-in for the Unity engine, written from what these scripts call: an object's place, turn and
// scale, kept relative to its parent.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Composes each object's parent-relative offset and turn up the parent chain into world
    /// values, which the move, turn and lookup helpers read and set.
    /// </summary>
    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        internal Vector3 local;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return up; }
            // Unlike Unity, which keeps the world position when the parent changes, this keeps the
            // local offset, so the object moves with its new parent.
            set
            {
                if (up != null) up.children.Remove(this);
                up = value;
                if (up != null) up.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return up == null ? local : up.position + up.rotation * local; }
            set { local = up == null ? value : up.rotation.Inverse() * (value - up.position); }
        }

        // Normalised on the way in; a zero quaternion becomes identity.
        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set
            {
                Quaternion q = value.Normalized();
                localRotation = up == null ? q : up.rotation.Inverse() * q;
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }

        // About the world's axes, or the object's own.
        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.World) rotation = Quaternion.Euler(x, y, z) * rotation;
            else Rotate(x, y, z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        // Turns forward toward the point, keeping world up.
        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return rotation.Inverse() * (point - position);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return rotation.Inverse() * direction;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }
    }
}
