namespace JalraNia.RemoteCommunication
{
    /// <summary>
    /// Enum informs client about state of main and parts files during recovery procedure.
    /// Client on the basis of received state informs user about existing/absent parts
    /// and asks user about downloaded database files.
    /// After possible clients' decision upon the downloaded files,
    /// Service reevaluates recovery state of the database file.
    /// </summary>
    public enum DatabaseFileRecoveryState : byte
    {
        /// <summary>
        /// Byte-backed with explicit values, so the numbers must stay stable with the service.
        /// </summary>
        NotApplicable = 0,
        Correct = 1,
        MainDamaged = 2,
        PartDamaged = 3,
        Absent = 4,
        /// <summary>
        /// Differs from PartDamaged in that an older version of the part still exists.
        /// </summary>
        PartDamagedWithOldVersion = 5,
        // Names the callers use for the same states.
        None = NotApplicable,
        NoRecoveryMechanism = NotApplicable,
        CorrectDatabaseFile = Correct,
        Complete = Correct,
        Recovered = Correct,
        MainDamagedDatabaseFile = MainDamaged,
        PartDamagedDatabaseFile = PartDamaged,
        PartDamagedDatabaseFileWithOldVersion = PartDamagedWithOldVersion,
        AbsentDatabaseFile = Absent,
        Unrepairable = Absent,
        // The web API's codes (022 FileStateParser): how a stored database file is recovered.
        // Each is a sound file (not damaged); "None" and an unknown state have no mechanism.
        UsesVssService = Correct,
        DirectCopy = Correct,
        HandledByDBApi = Correct,
        SmallSizedStorage = Correct,
        DontNeedVssService = NotApplicable,
        Undefined = NotApplicable
    }
}
