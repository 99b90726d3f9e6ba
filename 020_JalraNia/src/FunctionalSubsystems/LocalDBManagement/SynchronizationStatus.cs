/*
 * Marks a tracked element as ignored (1) or synchronized (2).
 */
namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    [System.Serializable]
    public enum SynchronizationStatus {Ignored = 0x01, Synchronized = 0x02}
}
