// Stand-in for UnityEngine's Transform (engine stub: no renderer; 2D world maths only).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation { get; set; }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale);

        public Vector3 eulerAngles
        {
            // World angles are parent angles plus local ones, per axis, wrapped into 0 to 360. For
            // example, a parent at z 300 and a local z of 90 give 30. This is right for z-only
            // rotation but not for general 3D rotation as Unity composes it.
            get { return parentTransform == null ? localEulerAngles : Quaternion.Euler(parentTransform.eulerAngles + localEulerAngles).eulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        // World position = parent position + Rz(parent rotZ) * (parent lossyScale * local position).
        public Vector3 position
        {
            get
            {
                Transform p = parentTransform;
                // Only the parent's z angle is applied; its x and y angles are ignored. For
                // example, local (1, 0) under a parent scaled 2 and turned 90° about z becomes (2,
                // 0) after scaling, then (0, 2) after rotating, and is added to the parent's
                // position.
                return p == null ? localPosition : p.position + Rotate(Scale(p.lossyScale, localPosition), p.eulerAngles.z);
            }
            set
            {
                Transform p = parentTransform;
                localPosition = p == null ? value : Unscale(Rotate(value - p.position, -p.eulerAngles.z), p.lossyScale);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, euler = eulerAngles, scale = lossyScale;
            Detach();
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                localScale = newParent == null ? scale : Unscale(scale, newParent.lossyScale);
            }
            Simulation.Wake(gameObject);
            Simulation.StopDead();
        }

        internal void Detach()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform = null;
            }
        }

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parentTransform == null ? Simulation.SceneRoots().IndexOf(gameObject) : parentTransform.children.IndexOf(this);

        // Finds a direct child by name, inactive ones too.
        public Transform Find(string childName) => children.Find(c => c.name == childName);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal static float Angle(float degrees) => (degrees % 360f + 360f) % 360f;

        // Exact for multiples of 90 degrees; cos(a) = Sin(a + 90).
        internal static float Sin(float degrees)
        {
            float a = Angle(degrees);
            return a % 90f == 0f ? new[] { 0f, 1f, 0f, -1f }[(int)(a / 90f)] : (float)Math.Sin(a * Math.PI / 180.0);
        }

        internal static Vector3 Rotate(Vector3 v, float degrees)
        {
            float s = Sin(degrees), c = Sin(degrees + 90f);
            return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
    }
}
