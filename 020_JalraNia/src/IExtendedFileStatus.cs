/*
 * Reports a file's synchronization status and whether it is being processed now.
 */
namespace JalraNia {
    public interface IExtendedFileStatus {
        JalraNia.FileSynchronizationStatus SynchronizationStatus { get; }
        bool IsBeingProcessed { get; }
    }
}
