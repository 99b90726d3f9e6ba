using System;
using JalraNia.FunctionalSubsystems.Crypt;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    /// <summary>
    /// The settings of a new backup task of a network location, with the credentials to reach it
    /// when UseCredentials is set.
    /// </summary>
    [Serializable]
    public class NewNetworkLocationBackupParams : NewFilesBackupParams
    {
        public NewNetworkLocationBackupParams(EncryptionType encryptionType, bool compressPackages, bool forceVSS,
            long? scheduleId, long? filterId, bool userNewRoot, bool useCredentials, string userName, string password)
            : base(encryptionType, compressPackages, forceVSS, scheduleId, filterId, userNewRoot)
        {
            UseCredentials = useCredentials;
            UserName = userName;
            Password = password;
        }

        public bool UseCredentials { get; private set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }
}
