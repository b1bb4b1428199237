using UnityEngine;

namespace EduUtils.Visual
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Sets the world z rotation in degrees.
        /// </summary>
        public static void set2DRotation(this Transform target, float angle)
        {
            Vector3 euler = target.eulerAngles;
            target.rotation = Quaternion.Euler(euler.x, euler.y, angle);
        }

        public static float get2DRotation(this Transform target)
        {
            return target.eulerAngles.z;
        }

        /// <summary>
        /// Sets the world x position.
        /// </summary>
        public static void setX(this Transform target, float x)
        {
            Vector3 position = target.position;
            position.x = x;
            target.position = position;
        }
    }
}
