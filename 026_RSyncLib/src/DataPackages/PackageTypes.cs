using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The UInt16 type code at the head of every frame. CopyFile (5006), WriteFile (5007),
    /// OperationSuccessfulPackage (5310, which also ends a delta transfer) and DeflatedWriteFile
    /// (5680) are fixed by the protocol; the other codes are this library's own and must stay as
    /// they are, since both ends of a connection use them.
    /// </summary>
    public enum PackageTypes : UInt16
    {
        ErrorInfoPackage = 5001,
        PingPackage = 5002,
        DataSizePackage = 5003,
        ChecksumsList = 5004,
        FileHash = 5005,
        CopyFile = 5006,
        WriteFile = 5007,
        FileData = 5008,
        FilePartRequest = 5009,
        CancelUpload = 5010,
        ConflictedPackage = 5011,
        UploadThumbPackage = 5012,
        ResponseQuerySSNPackage = 5013,
        Revision = 5014,

        AUTHORIZE_USER_SID = 5101,
        AUTHORIZE_SESSION = 5102,
        AUTHORIZE_NAIVE = 5103,

        AddFilePackageV2 = 5201,
        OverwriteFilePackageV2 = 5202,
        AddDirectoryPackageV2 = 5203,
        OverwriteDirectoryPackageV2 = 5204,
        AddFilePackageV3 = 5211,
        OverwriteFilePackageV3 = 5212,
        AddDirectoryPackageV3 = 5213,
        OverwriteDirectoryPackageV3 = 5214,
        AddDirectoryPackageV4 = 5221,
        OverwriteDirectoryPackageV4 = 5222,
        AddFilePackageV6 = 5231,
        OverwriteFilePackageV6 = 5232,
        AddEmptyDamagedFile = 5241,
        AddDatabaseBackupFile = 5242,

        OperationSuccessfulPackage = 5310,

        DownloadFile = 5401,
        DownloadPreviousFileVersion = 5402,
        DownloadFileByParts = 5403,
        Checksum = 5404,
        ChangeFileName = 5405,
        ChangeFileOwner = 5406,
        MoveFile = 5407,
        UnshareFileWithUser = 5408,
        AlterFilePrivilegesV1 = 5409,
        DeleteAllPreviousVersions = 5410,
        TurnOnVersionControl = 5411,
        TurnOffVersionControl = 5412,
        DeleteFiles = 5413,
        RemoveFileVersion = 5414,
        ShareFileWithUser = 5415,
        UnshareFileWithAllUsers = 5416,
        DeleteWithRevisionCheck = 5417,
        CommitFile = 5418,

        UpdateOrCreateSchedule = 5501,
        RemoveSchedule = 5502,
        AddSuggestion = 5503,
        AddReportLogsV3 = 5504,
        SetComputerName = 5505,
        SetAllowRemoteLogout = 5506,

        AddSynchronizationRootV2 = 5601,
        MigrateSynchronizationRoot = 5602,
        RemoveSynchronizationRoot = 5603,
        UpdateSynchronizationRoot = 5604,
        AttachTwoWaySynchronizationRoot = 5605,
        AddTwoWaySynchronizationRoot = 5606,
        FilesSSAct = 5611,
        DbSSAct = 5612,
        FilesSSNFulfillment = 5613,
        DbSSNFulfillment = 5614,
        QuerySSN = 5615,

        DeflatedWriteFile = 5680,

        SetUpNewDatabaseBackupV2 = 5701,
        UpdateDatabaseBackup = 5702,
        RemoveDatabaseBackup = 5703,
        UpdateDatabaseBackupSchedule = 5704,
    }
}
