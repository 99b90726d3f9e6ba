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
        KeepInfoInDatabase,
        // Names the callers use: a recovered info leaves memory and the database; one put off to
        // the next phase stays only in the database; the others are kept for a later cycle.
        RemoveCompletely = RemoveInfoFromMemoryAndDatabase,
        RemoveAfterReport = RemoveInfoFromMemoryAndDatabase,
        RemoveContext = RemoveInfoFromMemoryAndDatabase,
        Remove = RemoveInfoFromMemoryAndDatabase,
        LeaveNextPhase = KeepInfoInDatabaseOnly,
        KeepContext = KeepInfoInDatabase,
        ChangePosition = KeepInfoInDatabase,
        ReformIfAppropriate = KeepInfoInDatabase,
        GenerateNewInstance = KeepInfoInDatabase
    }
}
