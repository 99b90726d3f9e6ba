/*
 * Serializable result of an add selection that carries a file path together with the encryption,
 * schedule, filter, compression and VSS choices for it. Every value is set once in the
 * constructor; readonly fields and private setters leave no way to change them from outside.
 */
namespace JalraNia.HighLevelLogic
{
    using System;
    using JalraNia.FunctionalSubsystems.Crypt;

    [Serializable]
    public class SelectAddResponse
    {
        private readonly EncryptionType _encryption;
        private readonly bool _compression;
        private readonly bool _forceVSS;

        /// <summary>
        /// Parameters are stored as given, without checks, so a null filePath or any id value
        /// passes straight through.
        /// </summary>
        public SelectAddResponse(string filePath, EncryptionType et, long scheduleID, long filterID, bool compressPackages, bool forceVSS)
        {
            FilePath = filePath;
            _encryption = et;
            SheduleID = scheduleID;
            FilterID = filterID;
            _compression = compressPackages;
            _forceVSS = forceVSS;
        }

        public string FilePath { get; private set; }
        
        public EncryptionType EncryptionType
        {
            get
            {
                return _encryption;
            }
        }

        public bool CompressPackages
        {
            get
            {
                return _compression;
            }
        }

        public bool ForceVSS
        {
            get
            {
                return _forceVSS;
            }
        }

        public long SheduleID { get; private set; }

        public long FilterID { get; private set; }
    }
}
