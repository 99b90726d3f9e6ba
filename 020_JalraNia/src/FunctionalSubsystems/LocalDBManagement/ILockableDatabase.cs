/*
 * Hands out a write lock; with lockImmediately false, the caller is expected to call AcquireLock
 * itself.
 */
namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface ILockableDatabase
    {
        IDatabaseLock GetDatabaseWriteLock(bool lockImmediately);
    }
}
