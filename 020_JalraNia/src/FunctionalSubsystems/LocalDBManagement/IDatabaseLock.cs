/*
 * A disposable lock with an explicit AcquireLock step.
 */
using System;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface IDatabaseLock : IDisposable
    {
        void AcquireLock();
    }
}
