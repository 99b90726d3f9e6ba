namespace IBardCore.OnlineBackup {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="OnlineBackupBinding", Namespace="http://session.ejb.ws.galrarix.dalnerix.com/")]
    public partial class OnlineBackupBean : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public OnlineBackupBean() {
            this.Url = global::IBardCore.Properties.Settings.Default.IBardCore_OnlineBackup_OnlineBackupBean;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public @string session {
            get {
                return this.sessionField;
            }
            set {
                this.sessionField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event ChangePasswordCompletedEventHandler ChangePasswordCompleted {
            add { this.changePasswordHandler += value; }
            remove { this.changePasswordHandler -= value; }
        }

        public event CheckRegulationsCompletedEventHandler CheckRegulationsCompleted {
            add { this.checkRegulationsHandler += value; }
            remove { this.checkRegulationsHandler -= value; }
        }

        public event FindTextCompletedEventHandler FindTextCompleted {
            add { this.findTextHandler += value; }
            remove { this.findTextHandler -= value; }
        }

        public event FindUsersCompletedEventHandler FindUsersCompleted {
            add { this.findUsersCompleted += value; }
            remove { this.findUsersCompleted -= value; }
        }

        public event ForceLoginCompletedEventHandler ForceLoginCompleted {
            add { this.forceLoginCompleted += value; }
            remove { this.forceLoginCompleted -= value; }
        }

        public event ForceLoginPTCCompletedEventHandler ForceLoginPTCCompleted {
            add { this.forceLoginPtcCompleted += value; }
            remove { this.forceLoginPtcCompleted -= value; }
        }

        public event ForceLoginSSOCompletedEventHandler ForceLoginSSOCompleted {
            add { this.forceLoginSsoCompleted += value; }
            remove { this.forceLoginSsoCompleted -= value; }
        }

        public event GetAccountDetailsCompletedEventHandler GetAccountDetailsCompleted {
            add { this.getAccountDetailsCompleted += value; }
            remove { this.getAccountDetailsCompleted -= value; }
        }

        public event GetAccountGroupsCompletedEventHandler GetAccountGroupsCompleted {
            add { this.getAccountGroupsCompleted += value; }
            remove { this.getAccountGroupsCompleted -= value; }
        }

        public event GetAccountSubusersCompletedEventHandler GetAccountSubusersCompleted {
            add { this.getAccountSubusersCompleted += value; }
            remove { this.getAccountSubusersCompleted -= value; }
        }

        public event GetChildCompletedEventHandler GetChildCompleted {
            add { this.getChildCompleted += value; }
            remove { this.getChildCompleted -= value; }
        }

        public event GetComputerNameCompletedEventHandler GetComputerNameCompleted {
            add { this.getComputerNameCompleted += value; }
            remove { this.getComputerNameCompleted -= value; }
        }

        public event GetDatabaseBackupDetailsByIDCompletedEventHandler GetDatabaseBackupDetailsByIDCompleted {
            add { this.getDatabaseBackupDetailsByIdCompleted += value; }
            remove { this.getDatabaseBackupDetailsByIdCompleted -= value; }
        }

        public event GetDatabaseBackupDetailsByNamesCompletedEventHandler GetDatabaseBackupDetailsByNamesCompleted {
            add { this.getDatabaseBackupDetailsByNamesCompleted += value; }
            remove { this.getDatabaseBackupDetailsByNamesCompleted -= value; }
        }

        public event GetDatabaseBackupDetailsListCompletedEventHandler GetDatabaseBackupDetailsListCompleted {
            add { this.getDatabaseBackupDetailsListCompleted += value; }
            remove { this.getDatabaseBackupDetailsListCompleted -= value; }
        }

        public event GetDatabaseBackupFileCompletedEventHandler GetDatabaseBackupFileCompleted {
            add { this.getDatabaseBackupFileHandler += value; }
            remove { this.getDatabaseBackupFileHandler -= value; }
        }

        public event GetDatabaseBackupIdByNamesCompletedEventHandler GetDatabaseBackupIdByNamesCompleted {
            add { this.getDatabaseBackupIdByNamesHandler += value; }
            remove { this.getDatabaseBackupIdByNamesHandler -= value; }
        }
        private System.Threading.SendOrPostCallback ChangePasswordOperationCompleted;

        private System.Threading.SendOrPostCallback CheckRegulationsOperationCompleted;

        private System.Threading.SendOrPostCallback FindTextOperationCompleted;

        private System.Threading.SendOrPostCallback FindUsersOperationCompleted;

        private System.Threading.SendOrPostCallback ForceLoginOperationCompleted;

        private System.Threading.SendOrPostCallback ForceLoginPTCOperationCompleted;

        private System.Threading.SendOrPostCallback ForceLoginSSOOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccountDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccountGroupsOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccountSubusersOperationCompleted;

        private System.Threading.SendOrPostCallback GetChildOperationCompleted;

        private System.Threading.SendOrPostCallback GetComputerNameOperationCompleted;

        private System.Threading.SendOrPostCallback GetDatabaseBackupDetailsByIDOperationCompleted;

        private System.Threading.SendOrPostCallback GetDatabaseBackupDetailsByNamesOperationCompleted;

        private System.Threading.SendOrPostCallback GetDatabaseBackupDetailsListOperationCompleted;

        private System.Threading.SendOrPostCallback GetDatabaseBackupFileOperationCompleted;

        private System.Threading.SendOrPostCallback GetDatabaseBackupIdByNamesOperationCompleted;

        private System.Threading.SendOrPostCallback GetDescendantSyncRootsOperationCompleted;

        private System.Threading.SendOrPostCallback GetDirChildIdsOperationCompleted;

        private System.Threading.SendOrPostCallback GetDirChildrenOperationCompleted;

        private System.Threading.SendOrPostCallback GetDirLastChildRemovalDateOperationCompleted;

        private System.Threading.SendOrPostCallback GetFileOperationCompleted;

        private System.Threading.SendOrPostCallback GetFilePermissionsOperationCompleted;

        private System.Threading.SendOrPostCallback GetFileRemotePathOperationCompleted;

        private System.Threading.SendOrPostCallback GetFileSharingInfoOperationCompleted;

        private System.Threading.SendOrPostCallback GetFileVersionsOperationCompleted;

        private System.Threading.SendOrPostCallback GetFilesRevisionDifferencesOperationCompleted;

        private System.Threading.SendOrPostCallback GetNewestLangVersionOperationCompleted;

        private System.Threading.SendOrPostCallback GetRecentlyModifiedDirChildrenOperationCompleted;

        private System.Threading.SendOrPostCallback GetRemoteCommandsOperationCompleted;

        private System.Threading.SendOrPostCallback GetRemoteFileDetailOperationCompleted;

        private System.Threading.SendOrPostCallback GetRidOperationCompleted;

        private System.Threading.SendOrPostCallback GetRootDirOperationCompleted;

        private System.Threading.SendOrPostCallback GetRootSharedByUserByFileNameOperationCompleted;

        private System.Threading.SendOrPostCallback GetRootsSharedByUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetRootsSharedWithUserOperationCompleted;

        private System.Threading.SendOrPostCallback GetSpecialFolderOperationCompleted;

        private System.Threading.SendOrPostCallback GetSynchronizeRootsOperationCompleted;

        private System.Threading.SendOrPostCallback GetUrlsByLangOperationCompleted;

        private System.Threading.SendOrPostCallback GetUrlsDictByLangOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserCredentialsOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserMessageOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserProfileOperationCompleted;

        private System.Threading.SendOrPostCallback GetUserSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback GetUsersSharingByOperationCompleted;

        private System.Threading.SendOrPostCallback GetUsersSharingWithOperationCompleted;

        private System.Threading.SendOrPostCallback GetWebLoginHashOperationCompleted;

        private System.Threading.SendOrPostCallback HasDescendantSharedToWriteOperationCompleted;

        private System.Threading.SendOrPostCallback HasSynchronizedDescendantOperationCompleted;

        private System.Threading.SendOrPostCallback InitializeAuthenticationPTCOperationCompleted;

        private System.Threading.SendOrPostCallback IsCorporateAccountOperationCompleted;

        private System.Threading.SendOrPostCallback IsDatabaseFileOperationCompleted;

        private System.Threading.SendOrPostCallback IsSharedToWriteOperationCompleted;

        private System.Threading.SendOrPostCallback IsSynchronizationRootOperationCompleted;

        private System.Threading.SendOrPostCallback IsTwoWaySyncOperationCompleted;

        private System.Threading.SendOrPostCallback LogOutOperationCompleted;

        private System.Threading.SendOrPostCallback LoginOperationCompleted;

        private System.Threading.SendOrPostCallback LoginPTCOperationCompleted;

        private System.Threading.SendOrPostCallback LoginSSOOperationCompleted;

        private System.Threading.SendOrPostCallback PingOperationCompleted;

        private System.Threading.SendOrPostCallback SendInvitationOperationCompleted;

        private System.Threading.SendOrPostCallback SendLogsReportOperationCompleted;

        private System.Threading.SendOrPostCallback getBvGroupsOperationCompleted;

        private System.Threading.SendOrPostCallback getGroupsOperationCompleted;

        private System.Threading.SendOrPostCallback getIbGroupsOperationCompleted;

        private System.Threading.SendOrPostCallback getPushMessagesOperationCompleted;

        private @string sessionField;

        private bool useDefaultCredentialsSetExplicitly;

        private ChangePasswordCompletedEventHandler changePasswordHandler;

        private CheckRegulationsCompletedEventHandler checkRegulationsHandler;

        private FindTextCompletedEventHandler findTextHandler;

        private FindUsersCompletedEventHandler findUsersCompleted;

        private ForceLoginCompletedEventHandler forceLoginCompleted;

        private ForceLoginPTCCompletedEventHandler forceLoginPtcCompleted;

        private ForceLoginSSOCompletedEventHandler forceLoginSsoCompleted;

        private GetAccountDetailsCompletedEventHandler getAccountDetailsCompleted;

        private GetAccountGroupsCompletedEventHandler getAccountGroupsCompleted;

        private GetAccountSubusersCompletedEventHandler getAccountSubusersCompleted;

        private GetChildCompletedEventHandler getChildCompleted;

        private GetComputerNameCompletedEventHandler getComputerNameCompleted;

        private GetDatabaseBackupDetailsByIDCompletedEventHandler getDatabaseBackupDetailsByIdCompleted;

        private GetDatabaseBackupDetailsByNamesCompletedEventHandler getDatabaseBackupDetailsByNamesCompleted;

        private GetDatabaseBackupDetailsListCompletedEventHandler getDatabaseBackupDetailsListCompleted;

        private GetDatabaseBackupFileCompletedEventHandler getDatabaseBackupFileHandler;

        private GetDatabaseBackupIdByNamesCompletedEventHandler getDatabaseBackupIdByNamesHandler;

        private GetDescendantSyncRootsCompletedEventHandler getDescendantSyncRootsHandler;

        private GetDirChildIdsCompletedEventHandler getDirChildIdsHandler;

        private GetDirChildrenCompletedEventHandler getDirChildrenHandler;

        private GetDirLastChildRemovalDateCompletedEventHandler getDirLastChildRemovalDateHandler;

        private GetFileCompletedEventHandler getFileHandler;

        private GetFilePermissionsCompletedEventHandler getFilePermissionsHandler;

        private GetFileRemotePathCompletedEventHandler getFileRemotePathHandler;

        private GetFileSharingInfoCompletedEventHandler getFileSharingInfoHandler;

        private GetFileVersionsCompletedEventHandler getFileVersionsHandler;

        private GetFilesRevisionDifferencesCompletedEventHandler filesRevisionDifferencesCompleted;

        private GetNewestLangVersionCompletedEventHandler newestLangVersionCompleted;

        private GetRecentlyModifiedDirChildrenCompletedEventHandler recentlyModifiedDirChildrenCompleted;

        private GetRemoteCommandsCompletedEventHandler remoteCommandsCompleted;

        private GetRemoteFileDetailCompletedEventHandler remoteFileDetailCompleted;

        private GetRidCompletedEventHandler ridCompleted;

        private GetRootDirCompletedEventHandler rootDirCompleted;

        private GetRootSharedByUserByFileNameCompletedEventHandler rootSharedByUserByFileNameCompleted;

        private GetRootsSharedByUserCompletedEventHandler rootsSharedByUserCompleted;

        private GetRootsSharedWithUserCompletedEventHandler rootsSharedWithUserCompleted;

        private GetSpecialFolderCompletedEventHandler specialFolderCompleted;

        private GetSynchronizeRootsCompletedEventHandler synchronizeRootsCompleted;

        private GetUrlsByLangCompletedEventHandler urlsByLangHandler;

        private GetUrlsDictByLangCompletedEventHandler urlsDictByLangHandler;

        private GetUserCredentialsCompletedEventHandler userCredentialsHandler;

        private GetUserMessageCompletedEventHandler userMessageHandler;

        private GetUserProfileCompletedEventHandler userProfileHandler;

        private GetUserSettingsCompletedEventHandler userSettingsHandler;

        private GetUsersSharingByCompletedEventHandler usersSharingByHandler;

        private GetUsersSharingWithCompletedEventHandler getUsersSharingWithHandler;

        private GetWebLoginHashCompletedEventHandler getWebLoginHashHandler;

        private HasDescendantSharedToWriteCompletedEventHandler hasDescendantSharedToWriteHandler;

        private HasSynchronizedDescendantCompletedEventHandler hasSynchronizedDescendantHandler;

        private InitializeAuthenticationPTCCompletedEventHandler initializeAuthenticationPTCHandler;

        private IsCorporateAccountCompletedEventHandler isCorporateAccountHandler;

        private IsDatabaseFileCompletedEventHandler isDatabaseFileHandler;

        private IsSharedToWriteCompletedEventHandler isSharedToWriteHandler;

        private IsSynchronizationRootCompletedEventHandler isSynchronizationRootHandler;

        private IsTwoWaySyncCompletedEventHandler isTwoWaySyncHandler;

        private LogOutCompletedEventHandler logOutHandler;

        private LoginCompletedEventHandler loginHandler;

        private LoginPTCCompletedEventHandler loginPTCHandler;

        private LoginSSOCompletedEventHandler loginSSOHandler;

        private PingCompletedEventHandler pingHandler;

        private SendInvitationCompletedEventHandler sendInvitationHandler;

        private SendLogsReportCompletedEventHandler sendLogsReportHandler;

        private getBvGroupsCompletedEventHandler bvGroupsCompleted;

        private getGroupsCompletedEventHandler groupsCompleted;

        private getIbGroupsCompletedEventHandler ibGroupsCompleted;

        private getPushMessagesCompletedEventHandler pushMessagesCompleted;
    }
}
