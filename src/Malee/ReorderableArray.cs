/*
 * A serializable array wrapper whose Add grows the array by one element on each call. Remove
 * deletes only the first element found by Array.IndexOf and does nothing when the value is absent.
 * Indexer, Length and Array expose the same backing array.
 */
using System;
using UnityEngine;

namespace Malee
{
    [Serializable]
    public abstract class ReorderableArray<T>
    {
        [SerializeField]
        private int id;

        [SerializeField]
        private T[] array = new T[0];

        public ReorderableArray() : this(0)
        {
        }

        public ReorderableArray(int length)
        {
            array = new T[length];
        }

        public T this[int index]
        {
            get { return array[index]; }
            set { array[index] = value; }
        }

        public int Length
        {
            get { return array.Length; }
        }

        public T[] Array
        {
            get { return array; }
        }

        public void Add(T value)
        {
            System.Array.Resize(ref array, array.Length + 1);
            array[array.Length - 1] = value;
        }

        public void Remove(T value)
        {
            int index = System.Array.IndexOf(array, value);

            if (index >= 0)
            {
                int length = array.Length;
                // Copies the part before the index, then the part after it, closing the gap.
                T[] shorter = new T[length - 1];

                System.Array.Copy(array, shorter, index);
                System.Array.Copy(array, index + 1, shorter, index, length - (index + 1));

                array = shorter;
            }
        }
    }
}
