// Stand-in for the Unity engine, written for this project; not Unity's code.
// Transform and RectTransform: a position and rotation relative to the parent (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (!(parentTransform is null)) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 1e-5f) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        // AddComponent<RectTransform>() on a plain object swaps its Transform for a RectTransform.
        internal RectTransform BecomeRect()
        {
            RectTransform rect = new RectTransform { localPosition = localPosition, localRotation = localRotation, gameObject = gameObject };
            rect.parentTransform = parentTransform;
            if (!(parentTransform is null)) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            rect.children = children;
            foreach (Transform child in children) child.parentTransform = rect;
            gameObject.components[gameObject.components.IndexOf(this)] = rect;
            gameObject.transform = rect;
            return rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
