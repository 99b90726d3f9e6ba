/*
 * A remote element extended with its local path and synchronization status.
 */
using RalvoRix.Paths;
namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface ISynchronizedElement : IRemoteElement
    {
        IBardLocalPath LocalPath { get; }
        SynchronizationStatus Status { get; }
    }
}
