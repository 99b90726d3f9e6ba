/*
 * Four states, 0 to 3: synchronized, synchronization root, both, or None.
 */
using UTILS = global::Utils;

namespace JalraNia.RemoteCommunication
{
    public enum FileInfoType
    {
        IsSynchronized = 0,
        IsSynchronizationRoot = 1,
        IsSynchronizedAndIsSynchronizationRoot = 2,
        None = 3
    }
}
