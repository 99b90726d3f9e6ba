namespace selriFen.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The client's own UI texts (selriFen.Properties.Resources). The texts are lost: the table is
    /// empty, so each key reads null.
    /// </summary>
    public class Resources
    {
        private static ResourceManager _resourceManager;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("selriFen.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string AOF_IsKeySetFalse
        {
            get { return ResourceManager.GetString("AOF_IsKeySetFalse", Culture); }
        }

        public static string AOF_IsKeySetTrue
        {
            get { return ResourceManager.GetString("AOF_IsKeySetTrue", Culture); }
        }

        public static string AOF_IsPathToKeyRememberedFalse
        {
            get { return ResourceManager.GetString("AOF_IsPathToKeyRememberedFalse", Culture); }
        }

        public static string AOF_IsPathToKeyRememberedTrue
        {
            get { return ResourceManager.GetString("AOF_IsPathToKeyRememberedTrue", Culture); }
        }

        public static string Add
        {
            get { return ResourceManager.GetString("Add", Culture); }
        }

        public static string CEF_Error
        {
            get { return ResourceManager.GetString("CEF_Error", Culture); }
        }

        public static string CEF_Information
        {
            get { return ResourceManager.GetString("CEF_Information", Culture); }
        }

        public static string ConfirmDeleteProfile
        {
            get { return ResourceManager.GetString("ConfirmDeleteProfile", Culture); }
        }

        public static string Drive
        {
            get { return ResourceManager.GetString("Drive", Culture); }
        }

        public static string FTP_InvalidPath
        {
            get { return ResourceManager.GetString("FTP_InvalidPath", Culture); }
        }

        public static string FilterNameAlreadyExists
        {
            get { return ResourceManager.GetString("FilterNameAlreadyExists", Culture); }
        }

        public static string FilterNameCannotBeNull
        {
            get { return ResourceManager.GetString("FilterNameCannotBeNull", Culture); }
        }

        public static string LOF_ErrorOpeningBrowser
        {
            get { return ResourceManager.GetString("LOF_ErrorOpeningBrowser", Culture); }
        }

        public static string LogsSendingFinish
        {
            get { return ResourceManager.GetString("LogsSendingFinish", Culture); }
        }

        public static string MyComputer
        {
            get { return ResourceManager.GetString("MyComputer", Culture); }
        }

        public static string NetworkBackupHasDedicatedWizard
        {
            get { return ResourceManager.GetString("NetworkBackupHasDedicatedWizard", Culture); }
        }

        public static string NotCompressed
        {
            get { return ResourceManager.GetString("NotCompressed", Culture); }
        }

        public static string OBCKP_IBardPathErrorMessage
        {
            get { return ResourceManager.GetString("OBCKP_IBardPathErrorMessage", Culture); }
        }

        public static string PSF_PasswordChangedSuccessufully
        {
            get { return ResourceManager.GetString("PSF_PasswordChangedSuccessufully", Culture); }
        }

        public static string PSF_PasswordsDoNotMatch
        {
            get { return ResourceManager.GetString("PSF_PasswordsDoNotMatch", Culture); }
        }

        public static string Q_ShareSynchronizedForWrite
        {
            get { return ResourceManager.GetString("Q_ShareSynchronizedForWrite", Culture); }
        }

        public static string SMB_ChooseSmbPath
        {
            get { return ResourceManager.GetString("SMB_ChooseSmbPath", Culture); }
        }

        public static string SMB_ConnectionOK
        {
            get { return ResourceManager.GetString("SMB_ConnectionOK", Culture); }
        }

        public static string SMB_ConnectionTestFailed
        {
            get { return ResourceManager.GetString("SMB_ConnectionTestFailed", Culture); }
        }

        public static string SMB_InvalidPath
        {
            get { return ResourceManager.GetString("SMB_InvalidPath", Culture); }
        }

        public static string ST_IServiceAdministratorUnavabileError
        {
            get { return ResourceManager.GetString("ST_IServiceAdministratorUnavabileError", Culture); }
        }

        public static string ST_ServiceUnavabileError
        {
            get { return ResourceManager.GetString("ST_ServiceUnavabileError", Culture); }
        }

        public static string SuggestionsSendingFailed
        {
            get { return ResourceManager.GetString("SuggestionsSendingFailed", Culture); }
        }

        public static string SuggestionsSendingFinish
        {
            get { return ResourceManager.GetString("SuggestionsSendingFinish", Culture); }
        }

        public static string UW_Error
        {
            get { return ResourceManager.GetString("UW_Error", Culture); }
        }

        public static string UW_Information
        {
            get { return ResourceManager.GetString("UW_Information", Culture); }
        }

        public static string UW_Warning
        {
            get { return ResourceManager.GetString("UW_Warning", Culture); }
        }

        public static string WFGP_CloseOpenedLaterConfirmDeleteWindow
        {
            get { return ResourceManager.GetString("WFGP_CloseOpenedLaterConfirmDeleteWindow", Culture); }
        }

        public static string WFGP_CloseOpenedLaterConfirmRenameWindow
        {
            get { return ResourceManager.GetString("WFGP_CloseOpenedLaterConfirmRenameWindow", Culture); }
        }

        public static string WFGP_CloseOpenedLaterSelectAddWindow
        {
            get { return ResourceManager.GetString("WFGP_CloseOpenedLaterSelectAddWindow", Culture); }
        }

        public static string WFGP_ConfirmDeleteFiles
        {
            get { return ResourceManager.GetString("WFGP_ConfirmDeleteFiles", Culture); }
        }

        public static string WFGP_RestoreDescription
        {
            get { return ResourceManager.GetString("WFGP_RestoreDescription", Culture); }
        }

        public static string WFGP_UnableToDeleteFile
        {
            get { return ResourceManager.GetString("WFGP_UnableToDeleteFile", Culture); }
        }

        public static string WrongGUIPrincipalError
        {
            get { return ResourceManager.GetString("WrongGUIPrincipalError", Culture); }
        }

    }
}
