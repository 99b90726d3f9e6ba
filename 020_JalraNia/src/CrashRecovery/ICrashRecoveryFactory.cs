using System;

namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// A factory is chosen by CanHandleType for a requested info type. Initialize then restores as
    /// much earlier state into the info object as it can, so it must handle state that is missing
    /// or partial.
    /// </summary>
    public interface ICrashRecoveryFactory
    {
        /// <summary>
        /// Indicates if this class can be assigned to given type.
        /// </summary>
        /// <param name="t">Type of requested CrashRecoveryInfo.</param>
        /// <returns>True if this class can be assigned to given type, otherwise false.</returns>
        bool CanHandleType(Type t);

        /// <summary>
        /// Initializes specified crash recovery info, regaining any values from recovering its state, if possible.
        /// </summary>
        /// <param name="crashRecoveryInfo">A crash recovery info. </param>
        void Initialize(ICrashRecoveryInfo crashRecoveryInfo);
    }
}
