/*
 * Presents a read-only window of length items, starting at start, over another list, without
 * copying. The window reads through to the base list, so later changes there show through. The
 * indexer only adds start; the enumerator bounds iteration by length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Garvelix.Mapping.Managers
{
    internal class SubsetCollection<T> : IReadOnlyList<T>
    {
        private IReadOnlyList<T> baseList;
        private int start;
        private int length;

        public SubsetCollection(IReadOnlyList<T> baseList, int start, int length)
        {
            this.baseList = baseList;
            this.start = start;
            this.length = length;
        }

        public T this[int index]
        {
            get
            {
                try
                {
                    // The index is offset but not checked against length, so only the base list's
                    // own bounds apply.
                    return this.baseList[this.start + index];
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Wraps the error with index, count, start and length for a non-empty base
                    // list; otherwise rethrows with the original stack.
                    if (baseList.Count > 0)
                    {
                        // Debugging
                        throw new Exception("Problem indexing object of type " + typeof(T) + " index " + index + " count " + baseList.Count + " start " + start + " length " + length, ex);
                    }
                    throw;
                }

            }
        }

        public int Count
        {
            get { return length; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new SubsetEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SubsetEnumerator<T>(this);
        }

        /// <summary>
        /// A separate type parameter is needed because a nested generic class cannot reuse T from
        /// the outer class.
        /// </summary>
        private class SubsetEnumerator<J> : IEnumerator<J>
        {
            private SubsetCollection<J> collection;
            private int current = -1;
            public SubsetEnumerator(SubsetCollection<J> collection)
            {
                this.collection = collection;
            }

            public J Current
            {
                get { return collection[current]; }
            }

            object IEnumerator.Current
            {
                get { return collection[current]; }
            }

            public void Dispose() { }

            /// <summary>
            /// Reads the private length field directly. With start 2 and length 1, the first call
            /// moves to 0 (base item 2) and returns true; the second moves to 1 and returns false.
            /// </summary>
            public bool MoveNext()
            {
                current++;
                return current < collection.length;
            }

            public void Reset() { current = -1; }
        }
    }
}
