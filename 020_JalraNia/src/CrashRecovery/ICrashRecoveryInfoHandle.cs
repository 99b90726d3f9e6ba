namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Id identifies the stored record. After Remove, neither the handle nor its info object may be
    /// used.
    /// </summary>
    public interface ICrashRecoveryInfoHandle
    {
        /// <summary>
        /// Identifies the crash recovery record stored in the service database.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// Removes the associated ICrashRecoveryInfo from internal data structures.
        /// </summary>
        /// <remarks>
        /// Warning:
        /// Don't try to use handle or CrashRecoveryInfo after call to this method.
        /// </remarks>
        void Remove();
    }
}
