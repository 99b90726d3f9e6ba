/*
 * Declares an Initialize step and a read-only IsVssSupported flag for shadow copies.
 */
using System;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface IShadowCopyManager
    {
        void Initialize();
        Boolean IsVssSupported { get; }
    }
}
