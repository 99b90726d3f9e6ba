/*
 * Releases, on Dispose, a monitor the caller already holds on the given object, so a using block
 * ends that lock.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using System.Threading;

sealed class SmartDelocker : ISmartDelocker
{
    private readonly object _lockObject;

    public SmartDelocker(object lockObject)
    {
        _lockObject = lockObject;
    }

    public void Dispose()
    {
        Monitor.Exit(_lockObject);
    }
}
