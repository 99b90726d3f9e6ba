/*
 * Wraps a server file record (FileV2, with short field names such as id, pid, n, h, at and rs)
 * behind readable IRemoteFileData properties, converting types along the way. It turns the
 * attribute bitmap into FileAttributes, "Specified" flag pairs into nullables, status and recovery
 * letter codes into enums, and an offline modification date string into a local DateTime. The
 * public properties go through private ibardFile* accessors that read and write the wrapped record
 * directly, so setters such as ChangeFileName change that record itself. The class also keeps an
 * in-memory table of per-user sharing privileges under a lock, with a running count of users who
 * hold write privilege.
 */
using System;
using System.IO;
using System.Text;
using RalvoRix;
using IBardCore.FileSystem;
using IBardCore.OnlineBackup;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using System.Collections.Generic;

namespace IBardCore.Communication.WebServices.Wrappers
{
    // przechowuje dane o pliku
    // jako opakowanie danych z czytelniejszymi nazwami, ewentualnie
    // różniącymi się typami danych
    [Serializable]
    public class IBardFileWrapper : IRemoteFileData
    {
        #region Constants

        /// <summary>
        /// Bit positions inside the server attribute byte, read by SByteToFileAttributes; for
        /// example a byte of 4 has bit 2 set and decodes to ReadOnly.
        /// </summary>
        public const byte ArchiveAttributeBitNumber = 0;
        public const byte HiddenAttributeBitNumber = 1;
        public const byte ReadOnlyAttributeBitNumber = 2;
        public const byte SystemAttributeBitNumber = 3;
        /// <summary>
        /// Letters for DatabaseFileStatus, mapped both ways by StatusToString and StringToStatus.
        /// </summary>
        public const string ArchivedStatusString = "A";
        public const string SynchronizedStatusString = "S";
        public const string NormalStatusString = "N";
        /// <summary>
        /// Recovery-state letters reuse "N" and "A" from the status set, so a letter's meaning
        /// depends on which field it came from: "A" in rs means Absent, not Archived.
        /// </summary>
        public const string NotApplicableRecoveryStateString = "N";
        public const string CorrectRecoveryStateString = "C";
        public const string MainDamagedRecoveryStateString = "M";
        public const string PartDamagedRecoveryStateString = "P";
        public const string PartDamagedWithOldVersionRecoveryString = "Q";
        public const string AbsentRecoveryStateString = "A";

        #endregion Constants

        /// <summary>
        /// The record passed to the constructor is stored as is, and every accessor below reads or
        /// writes its fields.
        /// </summary>
        private readonly FileV2 _ibf;
        /// <summary>
        /// Parsed once in the constructor from the record's mds string, and null when mds was null;
        /// later changes to mds are not seen here.
        /// </summary>
        private readonly DateTime? _localModificationDate;

        /// <summary>
        /// Starts from an empty record with id 0 and no parent; the parent setter also derives
        /// pidSpecified from the value, so a zero parent is unspecified.
        /// </summary>
        internal IBardFileWrapper()
        {
            _localModificationDate = null;
            _ibf = new FileV2();
            ibardFileId = 0;
            ibardFileParentIdSpecified = false;
            ibardFileParentId = 0;
        }

        /// <summary>
        /// Parses mds before storing the record; a date string that does not match the expected
        /// format makes ParseExact throw, and no wrapper is created.
        /// </summary>
        protected IBardFileWrapper(FileV2 ibardFile)
        {
            _localModificationDate = ConvertOfflineLastModificationDate(ibardFile.mds);
            _ibf = ibardFile;
        }

        #region IRemoteFileData Members

        public long Id
        {
            get { return ibardFileId; }
            set { ibardFileId = value; }
        }

        /// <summary>
        /// Throws instead of returning 0 when no parent is set, so callers must check
        /// ParentIdSpecified first.
        /// </summary>
        public long ParentId
        {
            get
            {
                if (!ParentIdSpecified)
                    throw new InvalidOperationException(Resource.FW_ParentNotSpecified);
                return ibardFileParentId;
            }
        }

        public bool ParentIdSpecified
        {
            get { return ibardFileParentIdSpecified; }
        }

        public bool IsParentSpecified
        {
            get { return ParentIdSpecified; }
        }

        public string Name
        {
            get { return ibardFileName; }
        }

        public string Hash
        {
            get { return ibardFileHash; }
        }

        public long Size
        {
            get { return ibardFileSize; }
        }

        public DateTime AdditionDate
        {
            get { return ibardFileAdditionDate; }
        }

        public bool AdditionDateSpecified
        {
            get { return ibardFileAdditionDateSpecified; }
        }

        public DateTime LastModificationDate
        {
            get { return ibardFileLastModificationDate; }
        }

        public DateTime? LastChildRemovalDate
        {
            get { return ibardFileLastChildRemovalDate; }
        }

        /// <summary>
        /// Returns default(DateTime) when there is no local date; LocalModificationDateSpecified or
        /// the interface property tells the two cases apart.
        /// </summary>
        public DateTime LocalModificationDate
        {
            get { return _localModificationDate.GetValueOrDefault(); }
        }

        /// <summary>
        /// Through the interface this is null when no local date exists.
        /// </summary>
        DateTime? IRemoteFileData.LocalModificationDate
        {
            get { return _localModificationDate; }
        }

        public bool LocalModificationDateSpecified
        {
            get { return _localModificationDate != null; }
        }

        public bool Folder
        {
            get { return ibardFileIsFolder; }
        }

        public bool IsFolder
        {
            get { return Folder; }
        }

        public bool IsVersioned
        {
            get { return ibardFileVersioningControl; }
        }

        /// <summary>
        /// The stored byte has no Directory bit, so folders get that flag added here on every read.
        /// </summary>
        public FileAttributes Attributes
        {
            get
            {
                var attr = _Attributes;
                if (Folder)
                    attr |= FileAttributes.Directory;
                return attr;
            }
        }

        public sbyte EncryptionType
        {
            get { return ibardFileEncryptionTypeAsSByte; }
        }

        public EncryptionType Encryption
        {
            // Goes through byte, so a negative sbyte such as -1 becomes 255 before the enum cast.
            get { return (EncryptionType) (byte) EncryptionType; }
        }

        /// <summary>
        /// Converts the combined Attributes, including Directory for folders, back to a byte
        /// through the library conversion.
        /// </summary>
        public byte AttributesAsByte
        {
            get { return (byte) RalvoRix.Extensions.FileAttributesToSbyte(Attributes); }
        }

        public string ContentType
        {
            get { return ibardFileContentType; }
        }

        public DatabaseFileRecoveryState RecoveryState
        {
            get { return ibardFileRecoveryState; }
        }

        /// <summary>
        /// A target remote path only matters when the record has no parent id; otherwise the parent
        /// gives the location.
        /// </summary>
        public bool TargetRemotePathRelevant
        {
            get { return !ParentIdSpecified; }
        }

        public bool? Synchronized
        {
            get { return ibardFileIsSynchronized; }
        }

        public bool IsSynchronized
        {
            // An unspecified synchronization flag counts as not synchronized.
            get { return ibardFileIsSynchronized.HasValue ? ibardFileIsSynchronized.Value : false; }
        }

        public bool WritePrivilege
        {
            get { return ibardFileWritePrivilege; }
        }

        public bool HasWritePrivilege
        {
            get { return WritePrivilege; }
        }

        public bool? IsSharingRoot
        {
            get { return ibardFileIsSharingRoot; }
        }

        bool IRemoteFileData.IsSharingRoot
        {
            // Through the interface an unspecified sharing-root flag reads as false.
            get { return IsSharingRoot.GetValueOrDefault(false); }
        }

        public bool IsSynchronizationRoot
        {
            get
            {
                if (ibardFileIsSynchronizationRoot.HasValue)
                    return ibardFileIsSynchronizationRoot.Value;
                return false;
            }
        }

        /// <summary>
        /// A revision that the server did not specify reads as 0.
        /// </summary>
        public long Revision
	    {
		    get 
	        { 
                if (ibardFileRevision.HasValue)
                    return ibardFileRevision.Value;
                
                return 0u; 
	        }
	    }

        /// <summary>
        /// Null or empty type codes give None. Other codes are compared in order against four
        /// resolved strings, and a code that matches none of them gives Unknown.
        /// </summary>
        public SpecialFileType SpecialType
        {
            get
            {
                if (string.IsNullOrEmpty(_ibf.ft))
                    return SpecialFileType.None;
                var fileType = _ibf.ft;
                if (fileType == StringResolver.GetString(627446976))
                    return SpecialFileType.SystemFolder;
                if (fileType == StringResolver.GetString(627446984))
                    return SpecialFileType.BackupFolder;
                if (fileType == StringResolver.GetString(627447032))
                    return SpecialFileType.SynchronizationFolder;
                if (fileType == StringResolver.GetString(627446916))
                    return SpecialFileType.MobileFolder;
                return SpecialFileType.Unknown;
            }
        }

        #region Metody dotyczące uprawnień do pliku

        /// <summary>
        /// Reads under the same lock as the mutators so the count and the table agree.
        /// </summary>
        internal bool HasSharedUsers()
        {
            lock (_sharedUsersLock)
            {
                return _sharedUsersPrivileges.Count > 0;
            }
        }

        internal bool HasWritePrivilegeUsers()
        {
            lock (_sharedUsersLock)
            {
                return _numberOfUserWithWritePrivilege > 0;
            }
        }

        /// <summary>
        /// Returns a snapshot copy so callers can iterate without holding the lock; the Privileges
        /// instances inside are the same objects, which have no setters.
        /// </summary>
        internal Dictionary<string, Privileges> CopySharedUsersPrivileges()
        {
            lock (_sharedUsersLock)
            {
                return new Dictionary<string, Privileges>(_sharedUsersPrivileges);
            }
        }

        /// <summary>
        /// Adds or replaces a user's entry and keeps the write counter equal to the number of
        /// entries with WritePrivilege. A new user with write adds 1, and an existing user going
        /// from write to no write subtracts 1. If the write flag is unchanged the counter stays,
        /// though the read flag is still replaced.
        /// </summary>
        public void ShareWithUser(string userLogin, bool readPrivilege, bool writePrivilege)
        {
            lock (_sharedUsersLock)
            {
                if (_sharedUsersPrivileges.ContainsKey(userLogin))
                {
                    if (writePrivilege != _sharedUsersPrivileges[userLogin].WritePrivilege)
                    {
                        if (writePrivilege)
                            _numberOfUserWithWritePrivilege++;
                        else
                            _numberOfUserWithWritePrivilege--;
                    }
                }
                else if (writePrivilege)
                {
                    _numberOfUserWithWritePrivilege++;
                }
                _sharedUsersPrivileges[userLogin] = new Privileges(userLogin, readPrivilege, writePrivilege);
            }
        }

        /// <summary>
        /// Does nothing for an unknown login; the counter drops only when the removed entry had
        /// write privilege.
        /// </summary>
        public void UnshareWithUser(string userLogin)
        {
            lock (_sharedUsersLock)
            {
                if (!_sharedUsersPrivileges.ContainsKey(userLogin))
                    return;
                if (_sharedUsersPrivileges[userLogin].WritePrivilege)
                    _numberOfUserWithWritePrivilege--;
                _sharedUsersPrivileges.Remove(userLogin);
            }
        }

        /// <summary>
        /// Resets the counter together with the table so the two stay consistent.
        /// </summary>
        public void UnshareWithAllUsers()
        {
            lock (_sharedUsersLock)
            {
                _numberOfUserWithWritePrivilege = 0;
                _sharedUsersPrivileges.Clear();
            }
        }

        public ISharingInfo SharedBy { get; set; }

        public ISharedTo SharedTo { get; set; }

        public ISharedByLink SharedByLink { get; set; }

        #endregion Metody dotyczące uprawnień do pliku

        public ISharingOutside GetSharingOutside()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes the id and parent id of the given wrapper; reading its ParentId throws if that
        /// wrapper has no parent specified.
        /// </summary>
        internal void CopyIdentifiersFrom(IBardFileWrapper newParent)
        {
            ibardFileId = newParent.Id;
            ibardFileParentId = newParent.ParentId;
        }

        /// <summary>
        /// Goes through the parent setter, so zero marks the parent unspecified and any other value
        /// marks it specified.
        /// </summary>
        internal void SetParentIdValue(long newParentId)
        {
            ibardFileParentId = newParentId;
        }

        public void ChangeFileName(string newName)
        {
            ibardFileName = newName;
        }

        /// <summary>
        /// Lets a FileV2 be used wherever a wrapper is expected; the record is wrapped, not copied,
        /// and its mds is parsed as in the protected constructor.
        /// </summary>
        public static implicit operator IBardFileWrapper(FileV2 _ibardFile)
        {
            return new IBardFileWrapper(_ibardFile);
        }

        #endregion

        #region Metody prywatne

        // interpretuje mapę bitową w wartość atrybutów
        // odwzorowanie bitów:
        //  0 -> Archive
        //  1 -> Hidden
        //  2 -> ReadOnly
        //  3 -> System
        private static FileAttributes SByteToFileAttributes(int attributes)
        {
            // Tests each of bits 0–3 separately and ignores higher bits; for example 10 (binary
            // 1010) sets bits 1 and 3 and gives Hidden | System.
            var result = default(FileAttributes);
            if ((attributes & (1 << ArchiveAttributeBitNumber)) != 0)
                result |= FileAttributes.Archive;
            if ((attributes & (1 << SystemAttributeBitNumber)) != 0)
                result |= FileAttributes.System;
            if ((attributes & (1 << HiddenAttributeBitNumber)) != 0)
                result |= FileAttributes.Hidden;
            if ((attributes & (1 << ReadOnlyAttributeBitNumber)) != 0)
                result |= FileAttributes.ReadOnly;
            return result;
        }

        /// <summary>
        /// Any enum value outside the three mapped cases throws NotSupportedException.
        /// </summary>
        internal static string StatusToString(DatabaseFileStatus status)
        {
            switch (status)
            {
                case DatabaseFileStatus.Archived: //"A";
                    return ArchivedStatusString;
                case DatabaseFileStatus.Synchronized: //"S";
                    return SynchronizedStatusString;
                case DatabaseFileStatus.Normal: //"N";
                    return NormalStatusString;
                default:
                    throw new NotSupportedException(Resource.FW_UnknownStatus);
            }
        }

        /// <summary>
        /// Null counts as Normal and is checked after Archived, because
        /// ArchivedStatusString.Equals(null) just returns false. Comparisons are ordinal and
        /// case-sensitive, so "a" throws ArgumentException.
        /// </summary>
        internal static DatabaseFileStatus StringToStatus(string status)
        {
            if (ArchivedStatusString.Equals(status))
                return DatabaseFileStatus.Archived;
            if (status == null || status.Equals(NormalStatusString))
                return DatabaseFileStatus.Normal;
            if (status.Equals(SynchronizedStatusString))
                return DatabaseFileStatus.Synchronized;
            throw new ArgumentException(Resource.FW_UnknownStatus);
        }

        // metoda konwertująca status pliku na tekstową postać
        // zapisywaną w polu 'rs' serwera
        internal static string RecoveryStateToString(DatabaseFileRecoveryState fileStatus)
        {
            // Each recovery state has its own letter, and any other value throws
            // ArgumentException.
            switch (fileStatus)
            {
                case DatabaseFileRecoveryState.CorrectDatabaseFile:
                    return CorrectRecoveryStateString;

                case DatabaseFileRecoveryState.MainDamagedDatabaseFile:
                    return MainDamagedRecoveryStateString;

                case DatabaseFileRecoveryState.PartDamagedDatabaseFile:
                    return PartDamagedRecoveryStateString;

                case DatabaseFileRecoveryState.PartDamagedDatabaseFileWithOldVersion:
                    return PartDamagedWithOldVersionRecoveryString;

                case DatabaseFileRecoveryState.AbsentDatabaseFile:
                    return AbsentRecoveryStateString;

                case DatabaseFileRecoveryState.NotApplicable:
                    return NotApplicableRecoveryStateString;

                default:
                    throw new ArgumentException(Resource.FW_UnknownRecoveryState);
            }
        }

        /// <summary>
        /// Compares the letter against each code in turn with ordinal, case-sensitive Equals; an
        /// unmatched letter throws ArgumentException.
        /// </summary>
        internal static DatabaseFileRecoveryState StringToRecoveryState(string stateString)
        {
            if (stateString.Equals(CorrectRecoveryStateString))
                return DatabaseFileRecoveryState.CorrectDatabaseFile;
            if (stateString.Equals(MainDamagedRecoveryStateString))
                return DatabaseFileRecoveryState.MainDamagedDatabaseFile;
            if (stateString.Equals(PartDamagedRecoveryStateString))
                return DatabaseFileRecoveryState.PartDamagedDatabaseFile;
            if (stateString.Equals(PartDamagedWithOldVersionRecoveryString))
                return DatabaseFileRecoveryState.PartDamagedDatabaseFileWithOldVersion;
            if (stateString.Equals(AbsentRecoveryStateString))
                return DatabaseFileRecoveryState.AbsentDatabaseFile;
            if (stateString.Equals(NotApplicableRecoveryStateString))
                return DatabaseFileRecoveryState.NotApplicable;
            throw new ArgumentException(Resource.FW_UnknownRecoveryState);
        }

        private long ibardFileId
        {
            get { return _ibf.id; }
            set { _ibf.id = value; }
        }

        private long ibardFileParentId
        {
            get { return _ibf.pid; }
            // Ties pidSpecified to the value so that a parent id of 0 always means no parent.
            set
            {
                _ibf.pid = value;
                ibardFileParentIdSpecified = value != 0;
            }
        }

        private bool ibardFileParentIdSpecified
        {
            get { return _ibf.pidSpecified; }
            set { _ibf.pidSpecified = value; }
        }

        private string ibardFileName
        {
            get { return _ibf.n; }
            set { _ibf.n = value; }
        }

        private string ibardFileHash
        {
            get { return _ibf.h; }
        }

        private long ibardFileSize
        {
            get { return _ibf.s; }
            set { _ibf.s = value; }
        }

        private bool ibardFileVersioningControl
        {
            get { return _ibf.vCtrl; }
        }

        private DateTime ibardFileAdditionDate
        {
            get { return _ibf.ad; }
        }

        private bool ibardFileAdditionDateSpecified
        {
            get { return _ibf.adSpecified; }
        }

        private DateTime ibardFileLastModificationDate
        {
            get { return _ibf.lmd; }
        }

        private DateTime? ibardFileLastChildRemovalDate
        {
            // Combines the lcrd value with its Specified flag into a nullable.
            get { return _ibf.lcrdSpecified ? new DateTime?(_ibf.lcrd) : null; }
        }

        /// <summary>
        /// Parses with an exact format from the string table and marks the result as local time;
        /// the null format provider means the current culture is used.
        /// </summary>
        private DateTime? ConvertOfflineLastModificationDate(string offline_mds)
        {
            if (offline_mds == null)
                return null;
            return
                DateTime.SpecifyKind(
                    DateTime.ParseExact(offline_mds, StringResolver.GetString(627446956), null),
                    DateTimeKind.Local);
        }

        private bool ibardFileIsFolder
        {
            get { return _ibf.f; }
            set { _ibf.f = value; }
        }

        private FileAttributes _Attributes
        {
            // Decodes only bits 0–3; the Directory flag is added by the public Attributes
            // property.
            get { return SByteToFileAttributes(_ibf.at); }
            set
            {
                var offlineValue = value;
                if (ibardFileIsFolder)
                    offlineValue |= FileAttributes.Directory;

                _ibf.at = RalvoRix.Extensions.FileAttributesToSbyte(value);
            }
        }

        private sbyte ibardFileEncryptionTypeAsSByte
        {
            get { return _ibf.en; }
            set { _ibf.en = value; }
        }

        private string ibardFileContentType
        {
            get { return _ibf.ct; }
            set { _ibf.ct = value; }
        }

        /// <summary>
        /// A server-supplied rs letter takes precedence. Without one, folders are NotApplicable,
        /// files lacking a local modification date are Absent, and other files are Correct. For
        /// example, a file record with rs null and mds set gives CorrectDatabaseFile.
        /// </summary>
        private DatabaseFileRecoveryState ibardFileRecoveryState
        {
            get
            {
                if (_ibf.rs != null)
                    return StringToRecoveryState(_ibf.rs);
                if (ibardFileIsFolder)
                    return DatabaseFileRecoveryState.NotApplicable;
                if (!_localModificationDate.HasValue)
                    return DatabaseFileRecoveryState.AbsentDatabaseFile;
                return DatabaseFileRecoveryState.CorrectDatabaseFile;
            }
        }

        private bool ibardFileWritePrivilege
        {
            get { return _ibf.wa; }
        }

        private bool? ibardFileIsSynchronized
        {
            // Converts the syn value and its Specified flag into a nullable; the two nullables
            // below are built the same way.
            get { return _ibf.synSpecified ? new bool?(_ibf.syn) : null; }
        }

        private bool? ibardFileIsSharingRoot
        {
            get { return _ibf.shrSpecified ? new bool?(_ibf.shr) : null; }
        }

        private bool? ibardFileIsSynchronizationRoot
        {
            get { return _ibf.syncRootSpecified ? new bool?(_ibf.syncRoot) : null; }
        }

        private int? ibardFileRevision
        {
            // The revision nullable is built from rev and revSpecified; Revision turns an
            // unspecified value into 0.
            get { return _ibf.revSpecified ? new int?(_ibf.rev) : null; }
        }

        /// <summary>
        /// Has no setters, so ShareWithUser replaces a user's entry with a new instance rather than
        /// editing it; the write counter relies on this.
        /// </summary>
        [Serializable]
        public class Privileges : ISharingPrivileges
        {
            private string _userLogin;
            private bool _readPrivilege;
            private bool _writePrivilege;

            public Privileges(string userLogin, bool readPrivilege, bool writePrivilege)
            {
                _readPrivilege = readPrivilege;
                _writePrivilege = writePrivilege;
                _userLogin = userLogin;
            }

            #region ISharingPrivileges Members

            public bool ReadPrivilege
            {
                get
                {
                    return _readPrivilege;
                }
            }

            public bool WritePrivilege
            {
                get
                {
                    return _writePrivilege;
                }
            }

            public string UserLogin
            {
                get { return _userLogin; }
            }

            #endregion

        }
        /// <summary>
        /// Keyed by login with the default ordinal, case-sensitive string comparer, so logins that
        /// differ only in case get separate entries.
        /// </summary>
        private readonly Dictionary<string, Privileges> _sharedUsersPrivileges =
            new Dictionary<string, Privileges>();
        /// <summary>
        /// One lock guards both the table and the write counter, since each mutation updates them
        /// together.
        /// </summary>
        private readonly object _sharedUsersLock = new object();
        /// <summary>
        /// Holds the number of table entries with WritePrivilege true, and changes only under
        /// _sharedUsersLock.
        /// </summary>
        private int _numberOfUserWithWritePrivilege;

        #endregion
    }
}
