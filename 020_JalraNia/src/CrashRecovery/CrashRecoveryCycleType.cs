namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Cycle type. The values are powers of two and can be combined bitwise.
    /// </summary>
    [System.Flags]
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
        PERIODIC = 0x4,
        // Names the callers use: cycles run at startup, after the connection comes back and in
        // the background, and the cycles that recovery infos list in their CrashRecoveryCycle
        // attribute.
        Startup = INITIALIZATION,
        PredefinedRecovery = INITIALIZATION,
        ConnectionRestored = RECONNECT,
        BackgroundRecovery = PERIODIC,
        Full = 0x8,
        Draw = 0x10,
        Immediately = INITIALIZATION,
        Finally = 0x40,
        // The synchronization's records (016): resumed at startup and again when the connection
        // comes back; the two-way record also in the background cycles.
        RepetingOnFail = INITIALIZATION | RECONNECT,
        Permanent = INITIALIZATION | RECONNECT | PERIODIC
    }
}
