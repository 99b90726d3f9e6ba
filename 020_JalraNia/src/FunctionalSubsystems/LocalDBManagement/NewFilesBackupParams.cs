using System;
using JalraNia.FunctionalSubsystems.Crypt;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// The settings of new file backup tasks. A missing schedule or filter id means the default
    /// one; UserNewRoot is true when the user added the task.
    /// </summary>
    [Serializable]
    public class NewFilesBackupParams
    {
        public NewFilesBackupParams(EncryptionType encryptionType, bool compressPackages, bool forceVSS, long? scheduleId,
            long? filterId, bool userNewRoot)
        {
            EncryptionType = encryptionType;
            CompressPackages = compressPackages;
            ForceVSS = forceVSS;
            ScheduleId = scheduleId;
            FilterId = filterId;
            UserNewRoot = userNewRoot;
        }

        public NewFilesBackupParams(EncryptionType encryptionType, bool compressPackages, bool forceVSS, long? scheduleId,
            bool userNewRoot)
            : this(encryptionType, compressPackages, forceVSS, scheduleId, null, userNewRoot)
        {
        }

        public EncryptionType EncryptionType { get; private set; }

        public bool CompressPackages { get; private set; }

        public bool ForceVSS { get; private set; }

        public long? ScheduleId { get; private set; }

        public long? FilterId { get; private set; }

        public bool UserNewRoot { get; private set; }
    }
}
