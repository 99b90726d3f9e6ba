/*
 * Tells whether a file is left out of synchronization or synchronized.
 */
namespace JalraNia {
    public enum FileSynchronizationStatus {
        NotIncluded       = 0x00,
        Synchronized      = 0x02,
    }
}
