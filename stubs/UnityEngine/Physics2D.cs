// Stand-in for UnityEngine's BoxCollider2D and Physics2D (engine stub: bounds maths only, no physics).
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);

        // World AABB of the box after the transform's z rotation and lossy scale (zero depth at the object's z).
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float angle = transform.eulerAngles.z;
                float hx = Math.Abs(scale.x * size.x) / 2f, hy = Math.Abs(scale.y * size.y) / 2f;
                float sin = Math.Abs(Transform.Sin(angle)), cos = Math.Abs(Transform.Sin(angle + 90f));
                return new Bounds(transform.position, new Vector3(2f * (cos * hx + sin * hy), 2f * (sin * hx + cos * hy), 0f));
            }
        }
    }

    public static class Physics2D
    {
        // Bounds are computed from the transforms on every read, so there is nothing to sync.
        public static void SyncTransforms()
        {
        }
    }
}
