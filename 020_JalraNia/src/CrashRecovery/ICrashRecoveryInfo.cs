namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// The object is disposable, and Recover may run on several threads at once or close to
    /// disposal. An implementation must not assume exclusive access or a live state while
    /// recovering.
    /// </summary>
    public interface ICrashRecoveryInfo : System.IDisposable
    {
        /// <summary>
        /// Recover the state represented by this class instance
        /// </summary>
        /// <param name="crashRecoveryHandle">Handle to crash recovery info stored in service database.</param>
        /// <returns>Behaviour after recovery.</returns>
        /// <remarks>
        /// This method MUST be thread-safe, because it could be called by multiple threads at once,
        /// or shortly before the object is disposed.
        /// </remarks>
        BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle);
    }
}
