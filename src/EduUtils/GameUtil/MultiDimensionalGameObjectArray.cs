/*
 * A concrete GameObject array, used by VegetablePickerScene for each row of vegetables and each
 * row of their marks.
 */
using System;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
    [Serializable]
    public class MultiDimensionalGameObjectArray : MultiDimensionalArray<GameObject>
    {
        public MultiDimensionalGameObjectArray(int size) : base(size)
        {
        }
    }
}
