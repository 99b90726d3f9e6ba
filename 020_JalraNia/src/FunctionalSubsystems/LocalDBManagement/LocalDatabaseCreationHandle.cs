using System;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// What is known of a local database while it is created or upgraded: its file, the lockable
    /// database that opens it, the version it is expected to have, the version it has once
    /// prepared and whether it was created from the beginning.
    /// </summary>
    public class LocalDatabaseCreationHandle
    {
        public LocalDatabaseCreationHandle(ILockableDatabase lockableDatabase, string pathToDatabase, int predictedDatabaseVersion)
        {
            LockableDatabase = lockableDatabase;
            PathToDatabase = pathToDatabase;
            PredictedDatabaseVersion = predictedDatabaseVersion;
            PreparedDatabaseVersion = predictedDatabaseVersion;
        }

        public ILockableDatabase LockableDatabase { get; private set; }

        public string PathToDatabase { get; private set; }

        public int PredictedDatabaseVersion { get; set; }

        public int PreparedDatabaseVersion { get; set; }

        public bool CreatedFromBegining { get; set; }
    }
}
