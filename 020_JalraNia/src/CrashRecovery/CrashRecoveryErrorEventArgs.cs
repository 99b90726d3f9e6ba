using System;

namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// A crash recovery info that could not be loaded or recovered, with the exception that stopped
    /// it. The handle is null when the info failed while loading.
    /// </summary>
    public class CrashRecoveryErrorEventArgs : EventArgs
    {
        public CrashRecoveryErrorEventArgs(ICrashRecoveryInfo crashRecoveryInfo, Exception underlyingException)
            : this(crashRecoveryInfo, null, underlyingException)
        {
        }

        public CrashRecoveryErrorEventArgs(ICrashRecoveryInfo crashRecoveryInfo, ICrashRecoveryInfoHandle crashRecoveryInfoHandle,
            Exception underlyingException)
        {
            CrashRecoveryInfo = crashRecoveryInfo;
            CrashRecoveryInfoHandle = crashRecoveryInfoHandle;
            UnderlyingException = underlyingException;
        }

        public ICrashRecoveryInfo CrashRecoveryInfo { get; private set; }

        public ICrashRecoveryInfoHandle CrashRecoveryInfoHandle { get; private set; }

        public Exception UnderlyingException { get; private set; }
    }
}
