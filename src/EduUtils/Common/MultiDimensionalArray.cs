using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Common
{
    /// <summary>
    /// A fixed-size array in a class, so arrays of arrays can be serialized (and copied by
    /// Instantiate).
    /// </summary>
    [Serializable]
    public class MultiDimensionalArray<T> : IEnumerable<T>
    {
        [SerializeField]
        private T[] _items;

        public MultiDimensionalArray(int size)
        {
            _items = new T[size];
        }

        public T this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public int Length
        {
            get { return _items.Length; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
