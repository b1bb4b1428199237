/*
 * A concrete SpriteRenderer array; it only fixes the base class's item type.
 */
using System;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
    [Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<SpriteRenderer>
    {
        public MultiDimensionalSpriteArray(int size) : base(size)
        {
        }
    }
}
