/*
 * Serializable multi-dimensional array that holds the grid's PipeElement cells.
 */
using EduUtils.Common;
using UnityEngine;

[System.Serializable]
public class PipeElementArray : MultiDimensionalArray<PipeElement>
{
    public PipeElementArray(int size) : base(size)
    {

    }
}
