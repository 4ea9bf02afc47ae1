// Stand-in for the Unity engine: the transform hierarchy. Positions and rotations are kept local
// to the parent; the world values are worked out from the chain of parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        // Local values are set; the world values are kept worked out from them, for this
        // transform and its children, whenever either changes.
        Vector3 localPos, worldPos;
        Quaternion localRot = Quaternion.identity, worldRot = Quaternion.identity;
        Vector3 localScl = Vector3.one, worldScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; Changed(); }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; Changed(); }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; Changed(); }
        }

        internal Vector3 lossyScale { get { return worldScale; } }

        // Set anew whenever the world values change.
        static int stamps;
        internal int stamp;

        void Changed()
        {
            stamp = ++stamps;
            if (parentT == null)
            {
                worldRot = localRot;
                worldScale = localScl;
                worldPos = localPos;
            }
            else
            {
                worldRot = parentT.worldRot * localRot;
                worldScale = Vector3.Scale(parentT.worldScale, localScl);
                worldPos = parentT.worldPos + parentT.worldRot * Vector3.Scale(parentT.worldScale, localPos);
            }
            foreach (Transform child in children) child.Changed();
        }

        public Vector3 position
        {
            get { return worldPos; }
            set
            {
                if (parentT == null) localPosition = value;
                else
                {
                    Vector3 scale = parentT.worldScale;
                    Vector3 p = Quaternion.Inverse(parentT.worldRot) * (value - parentT.worldPos);
                    localPosition = new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
                }
            }
        }

        public Quaternion rotation
        {
            get { return worldRot; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.worldRot) * value; }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentKeepingLocal(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentKeepingLocal(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            Engine.changes++;
            if (newParent != null) newParent.children.Add(this);
            Changed();
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Turns by the given degrees about the object's own axes.</summary>
        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * Quaternion.Euler(x, y, z);
        }
    }
}
