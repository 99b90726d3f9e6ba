namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// What should be done after recovering info from CrashRecoveryInfo.
    /// </summary>
    public enum BehaviourAfterRecovery
    {
        /// <summary>
        /// Keep untill next crash. 
        /// </summary>
        KeepInfoInDatabaseOnly,
        /// <summary>
        /// Remove info from memory and database.
        /// </summary>
        RemoveInfoFromMemoryAndDatabase,
        /// <summary>
        /// Keep info in memory and database.
        /// </summary>
        KeepInfoInDatabase
    }
}
