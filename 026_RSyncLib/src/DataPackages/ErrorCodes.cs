namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The Int32 code an ErrorInfoPackage carries. The values are this library's own and must stay
    /// as they are; a code not listed here reaches the caller as an undefined ErrorCodes value.
    /// </summary>
    public enum ErrorCodes
    {
        AuthenticationNeeded = 1,
        AccessDenied = 2,
        AccountDeactivated = 3,
        AccountSubscriptionExpired = 4,
        AuthCookieValidationFailed = 5,
        UserSessionError = 6,

        FileLocked = 101,
        FileInLock = 102,
        ClientNotAuthorizedToOperateWithFile = 103,
        QuotaExceeded = 104,
        FileNotFoundOnStorageServer = 105,
        FileVersionNotFoundException = 106,
        FileAlreadyExists = 107,
        FileUnderVersionControl = 108,
        RecursiveDeleteNotSupported = 109,
        FileRevisionMismatchException = 110,
        FileHashInconsistent = 111,
        FileSizeExceed = 112,
        FileSizeMismatch = 113,
        BadBaseHash = 114,
        GeneralFileOperationError = 115,
        FileDiffCalculationCancelled = 116,
        FileTooLargeForVersionControl = 117,
        VersionCleanupError = 118,
        FileTransferFailure = 119,
        FileReassembleFailure = 120,
        FileSending = 121,
        FileEnumeratingSending = 122,
        VersionControlDiffBuildingError = 123,
        ChreckSumInconsistent = 124,
        InvalidPath = 125,
        OtherUserIsCopying = 126,

        ConcurrentSharingAndSynchronizationException = 201,
        CannotShareToSelfException = 202,
        SharingTwoFilesWithEqualNameToOneUserException = 203,

        DatabaseBackupInfoNotFound = 301,
        DatabaseBackupsNumberLimitExceed = 302,
        ScheduleNotFound = 303,

        UnknownPackageRecieved = 401,
        UnknownAction = 402,
        InvalidParameter = 403,
        ExpectedOtherPackageType = 404,
        ActionNotInitialized = 405,

        StorageServerInternalFault = 501,
        RSyncServerInternalFault = 502,
    }
}
