namespace IBardCore.Communication.WebServices
{
    /// <summary>
    /// Error codes of the web service's replies (IBardWSError.code); 0 is success.
    /// </summary>
    public enum ExceptionCode
    {
        Success = 0,
        EJBRuntimeException = 1,
        EJBPersistenceException = 2,
        EJBHibernateException = 3,
        MissingParameter = 4,
        IllegalParameter = 5,
        FunctionAccessDenied = 6,
        OperationNotAllowed = 7,
        AccountNotActivated = 10,
        AccountNotFound = 11,
        AccountExpired = 12,
        ClientLangVersionExpired = 13,
        ClientLangVersionNotExists = 14,
        ClientVersionNotExists = 15,
        IncorrectLogin = 16,
        IncorrectPassword = 17,
        IncorrectSid = 18,
        LicenceNotAccepted = 19,
        SidAlreadyRegistered = 20,
        SidNumberExceed = 21,
        UserNotFound = 30,
        FileOrDirectoryAlreadyExists = 31,
        ParentNotFound = 32,
        AccessDenied = 33,
        FileNotFound = 34,
        MissingARSRegulations = 40,
        SessionLimitExceeded = 41,
        InvalidSession = 42,
        SendInvitationFailed = 43,
        LinkURLsNotFound = 44,
        DatabaseBackupDetailsNotFound = 45,
        DatabaseBackupFileNotFound = 46,
        SessionForciblyClosed = 47
    }
}
