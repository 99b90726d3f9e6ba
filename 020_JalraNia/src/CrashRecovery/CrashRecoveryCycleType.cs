namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Cycle type. The values are powers of two and can be combined bitwise.
    /// </summary>
    public enum CrashRecoveryCycleType
    {
        /// <summary>
        /// Cycle that is performed on startup.
        /// </summary>
        INITIALIZATION = 0x1,
        /// <summary>
        /// Cycle type after reconnect to service.
        /// </summary>
        RECONNECT = 0x2,
        /// <summary>
        /// Cycle type that is performed on regular intervals.
        /// </summary>
        PERIODIC = 0x4
    }
}
