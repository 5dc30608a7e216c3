/*
 * Heap items compare against each other and carry a settable index for their heap position.
 */
using System;

namespace Telvatra.Utilities.Scripts.DataStructures
{
    public interface IHeapItem<T> : IComparable<T>
    {
        int HeapIndex {
            get;
            set;
        }
    }
}
