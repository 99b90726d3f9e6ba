namespace Language {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourcePl {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcePl() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Language.ResourcePl", typeof(ResourcePl).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        public static string AccountCreated {
            get {
                return ResourceManager.GetString("AccountCreated", resourceCulture);
            }
        }
        
        public static string AccountExpiredException {
            get {
                return ResourceManager.GetString("AccountExpiredException", resourceCulture);
            }
        }
        
        public static string AccountInfo {
            get {
                return ResourceManager.GetString("AccountInfo", resourceCulture);
            }
        }
        
        public static string AccountNotActivatedException {
            get {
                return ResourceManager.GetString("AccountNotActivatedException", resourceCulture);
            }
        }
        
        public static string AccountNotCreated {
            get {
                return ResourceManager.GetString("AccountNotCreated", resourceCulture);
            }
        }
        
        public static string AccountSettings {
            get {
                return ResourceManager.GetString("AccountSettings", resourceCulture);
            }
        }
        
        public static string AccountType {
            get {
                return ResourceManager.GetString("AccountType", resourceCulture);
            }
        }
        
        public static string AccountValidTo {
            get {
                return ResourceManager.GetString("AccountValidTo", resourceCulture);
            }
        }
        
        public static string ACT_Archivization {
            get {
                return ResourceManager.GetString("ACT_Archivization", resourceCulture);
            }
        }
        
        public static string ACT_Copy {
            get {
                return ResourceManager.GetString("ACT_Copy", resourceCulture);
            }
        }
        
        public static string ACT_Restore {
            get {
                return ResourceManager.GetString("ACT_Restore", resourceCulture);
            }
        }
        
        public static string ACT_Synchronization {
            get {
                return ResourceManager.GetString("ACT_Synchronization", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddDatabasesConfiguration {
            get {
                return ResourceManager.GetString("AddDatabasesConfiguration", resourceCulture);
            }
        }
        
        public static string AddFiles {
            get {
                return ResourceManager.GetString("AddFiles", resourceCulture);
            }
        }
        
        public static string AddFilter {
            get {
                return ResourceManager.GetString("AddFilter", resourceCulture);
            }
        }
        
        public static string AddFolder {
            get {
                return ResourceManager.GetString("AddFolder", resourceCulture);
            }
        }
        
        public static string Adding {
            get {
                return ResourceManager.GetString("Adding", resourceCulture);
            }
        }
        
        public static string AddressData {
            get {
                return ResourceManager.GetString("AddressData", resourceCulture);
            }
        }
        
        public static string AddSchedule {
            get {
                return ResourceManager.GetString("AddSchedule", resourceCulture);
            }
        }
        
        public static string AddTask {
            get {
                return ResourceManager.GetString("AddTask", resourceCulture);
            }
        }
        
        public static string AddTrigger {
            get {
                return ResourceManager.GetString("AddTrigger", resourceCulture);
            }
        }
        
        public static string ADP_AutoDecisionNotEnoughSpace {
            get {
                return ResourceManager.GetString("ADP_AutoDecisionNotEnoughSpace", resourceCulture);
            }
        }
        
        public static string ADP_AutoDecisionOverwrite {
            get {
                return ResourceManager.GetString("ADP_AutoDecisionOverwrite", resourceCulture);
            }
        }
        
        public static string ADP_AutoDecisionQuery {
            get {
                return ResourceManager.GetString("ADP_AutoDecisionQuery", resourceCulture);
            }
        }
        
        public static string ADP_AutoDecisionSharingFiles {
            get {
                return ResourceManager.GetString("ADP_AutoDecisionSharingFiles", resourceCulture);
            }
        }
        
        public static string AEE_AccountExpired {
            get {
                return ResourceManager.GetString("AEE_AccountExpired", resourceCulture);
            }
        }
        
        public static string AEE_AccountExpired1 {
            get {
                return ResourceManager.GetString("AEE_AccountExpired1", resourceCulture);
            }
        }
        
        public static string AF_SynchronizationDatabaseNotFound {
            get {
                return ResourceManager.GetString("AF_SynchronizationDatabaseNotFound", resourceCulture);
            }
        }
        
        public static string AfterIdleTime {
            get {
                return ResourceManager.GetString("AfterIdleTime", resourceCulture);
            }
        }
        
        public static string AllowRemoteLogout {
            get {
                return ResourceManager.GetString("AllowRemoteLogout", resourceCulture);
            }
        }
        
        public static string AlreadyWithBackupStatus {
            get {
                return ResourceManager.GetString("AlreadyWithBackupStatus", resourceCulture);
            }
        }
        
        public static string Alternate {
            get {
                return ResourceManager.GetString("Alternate", resourceCulture);
            }
        }
        
        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        public static string AnotherProcessUseAPIAllowAlways {
            get {
                return ResourceManager.GetString("AnotherProcessUseAPIAllowAlways", resourceCulture);
            }
        }
        
        public static string AnotherProcessUseAPIAllowDeny {
            get {
                return ResourceManager.GetString("AnotherProcessUseAPIAllowDeny", resourceCulture);
            }
        }
        
        public static string AnotherProcessUseAPIAllowOnce {
            get {
                return ResourceManager.GetString("AnotherProcessUseAPIAllowOnce", resourceCulture);
            }
        }
        
        public static string AnotherProcessUseAPIQuestion {
            get {
                return ResourceManager.GetString("AnotherProcessUseAPIQuestion", resourceCulture);
            }
        }
        
        public static string AnotherProcessUseAPITitle {
            get {
                return ResourceManager.GetString("AnotherProcessUseAPITitle", resourceCulture);
            }
        }
        
        public static string AOF_AccountSize {
            get {
                return ResourceManager.GetString("AOF_AccountSize", resourceCulture);
            }
        }
        
        public static string AOF_AccountValidTo {
            get {
                return ResourceManager.GetString("AOF_AccountValidTo", resourceCulture);
            }
        }
        
        public static string AOF_Action {
            get {
                return ResourceManager.GetString("AOF_Action", resourceCulture);
            }
        }
        
        public static string AOF_AddDate {
            get {
                return ResourceManager.GetString("AOF_AddDate", resourceCulture);
            }
        }
        
        public static string AOF_AdvancedOptions {
            get {
                return ResourceManager.GetString("AOF_AdvancedOptions", resourceCulture);
            }
        }
        
        public static string AOF_AutoOverwrite {
            get {
                return ResourceManager.GetString("AOF_AutoOverwrite", resourceCulture);
            }
        }
        
        public static string AOF_AutoRemove {
            get {
                return ResourceManager.GetString("AOF_AutoRemove", resourceCulture);
            }
        }
        
        public static string AOF_AutoStartBackups {
            get {
                return ResourceManager.GetString("AOF_AutoStartBackups", resourceCulture);
            }
        }
        
        public static string AOF_AutoSynchronizationRemoval {
            get {
                return ResourceManager.GetString("AOF_AutoSynchronizationRemoval", resourceCulture);
            }
        }
        
        public static string AOF_Change {
            get {
                return ResourceManager.GetString("AOF_Change", resourceCulture);
            }
        }
        
        public static string AOF_CheckForUpdatesButton {
            get {
                return ResourceManager.GetString("AOF_CheckForUpdatesButton", resourceCulture);
            }
        }
        
        public static string AOF_CompletionDate {
            get {
                return ResourceManager.GetString("AOF_CompletionDate", resourceCulture);
            }
        }
        
        public static string AOF_DaysLabel {
            get {
                return ResourceManager.GetString("AOF_DaysLabel", resourceCulture);
            }
        }
        
        public static string AOF_DbBackupFeatureNotEnabled {
            get {
                return ResourceManager.GetString("AOF_DbBackupFeatureNotEnabled", resourceCulture);
            }
        }
        
        public static string AOF_EditScheduleGroupBoxText {
            get {
                return ResourceManager.GetString("AOF_EditScheduleGroupBoxText", resourceCulture);
            }
        }
        
        public static string AOF_FileName {
            get {
                return ResourceManager.GetString("AOF_FileName", resourceCulture);
            }
        }
        
        public static string AOF_Forget {
            get {
                return ResourceManager.GetString("AOF_Forget", resourceCulture);
            }
        }
        
        public static string AOF_FreeAccount {
            get {
                return ResourceManager.GetString("AOF_FreeAccount", resourceCulture);
            }
        }
        
        public static string AOF_Friday {
            get {
                return ResourceManager.GetString("AOF_Friday", resourceCulture);
            }
        }
        
        public static string AOF_From {
            get {
                return ResourceManager.GetString("AOF_From", resourceCulture);
            }
        }
        
        public static string AOF_Generate {
            get {
                return ResourceManager.GetString("AOF_Generate", resourceCulture);
            }
        }
        
        public static string AOF_GenerateKeyGroupBox {
            get {
                return ResourceManager.GetString("AOF_GenerateKeyGroupBox", resourceCulture);
            }
        }
        
        public static string AOF_HelpLabel1 {
            get {
                return ResourceManager.GetString("AOF_HelpLabel1", resourceCulture);
            }
        }
        
        public static string AOF_HelpLabel2 {
            get {
                return ResourceManager.GetString("AOF_HelpLabel2", resourceCulture);
            }
        }
        
        public static string AOF_Import {
            get {
                return ResourceManager.GetString("AOF_Import", resourceCulture);
            }
        }
        
        public static string AOF_IsKeySetFalse {
            get {
                return ResourceManager.GetString("AOF_IsKeySetFalse", resourceCulture);
            }
        }
        
        public static string AOF_IsKeySetTrue {
            get {
                return ResourceManager.GetString("AOF_IsKeySetTrue", resourceCulture);
            }
        }
        
        public static string AOF_IsPathToKeyRememberedFalse {
            get {
                return ResourceManager.GetString("AOF_IsPathToKeyRememberedFalse", resourceCulture);
            }
        }
        
        public static string AOF_IsPathToKeyRememberedTrue {
            get {
                return ResourceManager.GetString("AOF_IsPathToKeyRememberedTrue", resourceCulture);
            }
        }
        
        public static string AOF_MaxDownloadSpeedLabel {
            get {
                return ResourceManager.GetString("AOF_MaxDownloadSpeedLabel", resourceCulture);
            }
        }
        
        public static string AOF_MaxUploadSpeedLabel {
            get {
                return ResourceManager.GetString("AOF_MaxUploadSpeedLabel", resourceCulture);
            }
        }
        
        public static string AOF_Monday {
            get {
                return ResourceManager.GetString("AOF_Monday", resourceCulture);
            }
        }
        
        public static string AOF_MyFilesPanelTitle {
            get {
                return ResourceManager.GetString("AOF_MyFilesPanelTitle", resourceCulture);
            }
        }
        
        public static string AOF_NeedHelp {
            get {
                return ResourceManager.GetString("AOF_NeedHelp", resourceCulture);
            }
        }
        
        public static string AOF_NeedHelpButtonToolTip {
            get {
                return ResourceManager.GetString("AOF_NeedHelpButtonToolTip", resourceCulture);
            }
        }
        
        public static string AOF_RunAtStartupLabel {
            get {
                return ResourceManager.GetString("AOF_RunAtStartupLabel", resourceCulture);
            }
        }
        
        public static string AOF_Saturday {
            get {
                return ResourceManager.GetString("AOF_Saturday", resourceCulture);
            }
        }
        
        public static string AOF_ScheduleGroupBox1 {
            get {
                return ResourceManager.GetString("AOF_ScheduleGroupBox1", resourceCulture);
            }
        }
        
        public static string AOF_ScheduleGroupBox2 {
            get {
                return ResourceManager.GetString("AOF_ScheduleGroupBox2", resourceCulture);
            }
        }
        
        public static string AOF_SchedulerPanelTitle {
            get {
                return ResourceManager.GetString("AOF_SchedulerPanelTitle", resourceCulture);
            }
        }
        
        public static string AOF_Security {
            get {
                return ResourceManager.GetString("AOF_Security", resourceCulture);
            }
        }
        
        public static string AOF_Service {
            get {
                return ResourceManager.GetString("AOF_Service", resourceCulture);
            }
        }
        
        public static string AOF_SetDefaultGuiProfile {
            get {
                return ResourceManager.GetString("AOF_SetDefaultGuiProfile", resourceCulture);
            }
        }
        
        public static string AOF_SetDefaultProfile {
            get {
                return ResourceManager.GetString("AOF_SetDefaultProfile", resourceCulture);
            }
        }
        
        public static string AOF_SettingsGroupBox1 {
            get {
                return ResourceManager.GetString("AOF_SettingsGroupBox1", resourceCulture);
            }
        }
        
        public static string AOF_SettingsGroupBox2 {
            get {
                return ResourceManager.GetString("AOF_SettingsGroupBox2", resourceCulture);
            }
        }
        
        public static string AOF_SettingsGroupBox3 {
            get {
                return ResourceManager.GetString("AOF_SettingsGroupBox3", resourceCulture);
            }
        }
        
        public static string AOF_SettingsGroupBox4 {
            get {
                return ResourceManager.GetString("AOF_SettingsGroupBox4", resourceCulture);
            }
        }
        
        public static string AOF_Speed {
            get {
                return ResourceManager.GetString("AOF_Speed", resourceCulture);
            }
        }
        
        public static string AOF_Status {
            get {
                return ResourceManager.GetString("AOF_Status", resourceCulture);
            }
        }
        
        public static string AOF_StatusPanelTitle {
            get {
                return ResourceManager.GetString("AOF_StatusPanelTitle", resourceCulture);
            }
        }
        
        public static string AOF_StoreHistoryLabel {
            get {
                return ResourceManager.GetString("AOF_StoreHistoryLabel", resourceCulture);
            }
        }
        
        public static string AOF_Sunday {
            get {
                return ResourceManager.GetString("AOF_Sunday", resourceCulture);
            }
        }
        
        public static string AOF_Text {
            get {
                return ResourceManager.GetString("AOF_Text", resourceCulture);
            }
        }
        
        public static string AOF_Thursday {
            get {
                return ResourceManager.GetString("AOF_Thursday", resourceCulture);
            }
        }
        
        public static string AOF_To {
            get {
                return ResourceManager.GetString("AOF_To", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Drive {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Drive", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Help {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Help", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_MyFiles {
            get {
                return ResourceManager.GetString("AOF_ToolTip_MyFiles", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Scheduler {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Scheduler", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Settings {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Settings", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Status {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Status", resourceCulture);
            }
        }
        
        public static string AOF_ToolTip_Synchro {
            get {
                return ResourceManager.GetString("AOF_ToolTip_Synchro", resourceCulture);
            }
        }
        
        public static string AOF_Tuesday {
            get {
                return ResourceManager.GetString("AOF_Tuesday", resourceCulture);
            }
        }
        
        public static string AOF_Wednesday {
            get {
                return ResourceManager.GetString("AOF_Wednesday", resourceCulture);
            }
        }
        
        public static string Appearance {
            get {
                return ResourceManager.GetString("Appearance", resourceCulture);
            }
        }
        
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        public static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        public static string AppUpdatedNeedRestart {
            get {
                return ResourceManager.GetString("AppUpdatedNeedRestart", resourceCulture);
            }
        }
        
        public static string ATEF_Backup {
            get {
                return ResourceManager.GetString("ATEF_Backup", resourceCulture);
            }
        }
        
        public static string ATEF_CreationDate {
            get {
                return ResourceManager.GetString("ATEF_CreationDate", resourceCulture);
            }
        }
        
        public static string ATEF_Directory {
            get {
                return ResourceManager.GetString("ATEF_Directory", resourceCulture);
            }
        }
        
        public static string ATEF_Encrypted {
            get {
                return ResourceManager.GetString("ATEF_Encrypted", resourceCulture);
            }
        }
        
        public static string ATEF_File {
            get {
                return ResourceManager.GetString("ATEF_File", resourceCulture);
            }
        }
        
        public static string ATEF_FileAttributes {
            get {
                return ResourceManager.GetString("ATEF_FileAttributes", resourceCulture);
            }
        }
        
        public static string ATEF_Filter {
            get {
                return ResourceManager.GetString("ATEF_Filter", resourceCulture);
            }
        }
        
        public static string ATEF_HiddenCheckBox {
            get {
                return ResourceManager.GetString("ATEF_HiddenCheckBox", resourceCulture);
            }
        }
        
        public static string ATEF_ModificationDate {
            get {
                return ResourceManager.GetString("ATEF_ModificationDate", resourceCulture);
            }
        }
        
        public static string ATEF_MultiValues {
            get {
                return ResourceManager.GetString("ATEF_MultiValues", resourceCulture);
            }
        }
        
        public static string ATEF_NotEncrypted {
            get {
                return ResourceManager.GetString("ATEF_NotEncrypted", resourceCulture);
            }
        }
        
        public static string ATEF_ReadOnlyCheckBox {
            get {
                return ResourceManager.GetString("ATEF_ReadOnlyCheckBox", resourceCulture);
            }
        }
        
        public static string ATEF_Schedule {
            get {
                return ResourceManager.GetString("ATEF_Schedule", resourceCulture);
            }
        }
        
        public static string ATEF_ScheduleOrFilterNameError {
            get {
                return ResourceManager.GetString("ATEF_ScheduleOrFilterNameError", resourceCulture);
            }
        }
        
        public static string ATEF_Size {
            get {
                return ResourceManager.GetString("ATEF_Size", resourceCulture);
            }
        }
        
        public static string ATEF_Type {
            get {
                return ResourceManager.GetString("ATEF_Type", resourceCulture);
            }
        }
        
        public static string AtTime {
            get {
                return ResourceManager.GetString("AtTime", resourceCulture);
            }
        }
        
        public static string AuthorizationExceptionMessage {
            get {
                return ResourceManager.GetString("AuthorizationExceptionMessage", resourceCulture);
            }
        }
        
        public static string AutoAddDatabases {
            get {
                return ResourceManager.GetString("AutoAddDatabases", resourceCulture);
            }
        }
        
        public static string AutoDownloadRecentVersionCheckText {
            get {
                return ResourceManager.GetString("AutoDownloadRecentVersionCheckText", resourceCulture);
            }
        }
        
        public static string AvatarSizeExceeded {
            get {
                return ResourceManager.GetString("AvatarSizeExceeded", resourceCulture);
            }
        }
        
        public static string BackupedFiles {
            get {
                return ResourceManager.GetString("BackupedFiles", resourceCulture);
            }
        }
        
        public static string BackupedFilesLocalList {
            get {
                return ResourceManager.GetString("BackupedFilesLocalList", resourceCulture);
            }
        }
        
        public static string BackupedFilesRemoteList {
            get {
                return ResourceManager.GetString("BackupedFilesRemoteList", resourceCulture);
            }
        }
        
        public static string BackupFilesValidationInProgress {
            get {
                return ResourceManager.GetString("BackupFilesValidationInProgress", resourceCulture);
            }
        }
        
        public static string BackupFileVerificationFailedInfo {
            get {
                return ResourceManager.GetString("BackupFileVerificationFailedInfo", resourceCulture);
            }
        }
        
        public static string BackupNow {
            get {
                return ResourceManager.GetString("BackupNow", resourceCulture);
            }
        }
        
        public static string BackupNowTooltip {
            get {
                return ResourceManager.GetString("BackupNowTooltip", resourceCulture);
            }
        }
        
        public static string BackupTasksWorkspaceHeader {
            get {
                return ResourceManager.GetString("BackupTasksWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string BackupTasksWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("BackupTasksWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string BackupType {
            get {
                return ResourceManager.GetString("BackupType", resourceCulture);
            }
        }
        
        public static string BackupVersionNotCompatibleInfo {
            get {
                return ResourceManager.GetString("BackupVersionNotCompatibleInfo", resourceCulture);
            }
        }
        
        public static string BeginAt {
            get {
                return ResourceManager.GetString("BeginAt", resourceCulture);
            }
        }
        
        public static string BirthDate {
            get {
                return ResourceManager.GetString("BirthDate", resourceCulture);
            }
        }
        
        public static string BS_Interval {
            get {
                return ResourceManager.GetString("BS_Interval", resourceCulture);
            }
        }
        
        public static string ByName {
            get {
                return ResourceManager.GetString("ByName", resourceCulture);
            }
        }
        
        public static string BySize {
            get {
                return ResourceManager.GetString("BySize", resourceCulture);
            }
        }
        
        public static string BytesAbbrev {
            get {
                return ResourceManager.GetString("BytesAbbrev", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelChanges {
            get {
                return ResourceManager.GetString("CancelChanges", resourceCulture);
            }
        }
        
        public static string CannotRestoreToNetworkLocation {
            get {
                return ResourceManager.GetString("CannotRestoreToNetworkLocation", resourceCulture);
            }
        }
        
        public static string CE_ConnectionError {
            get {
                return ResourceManager.GetString("CE_ConnectionError", resourceCulture);
            }
        }
        
        public static string CE_ErrorCode {
            get {
                return ResourceManager.GetString("CE_ErrorCode", resourceCulture);
            }
        }
        
        public static string CE_NotConnected {
            get {
                return ResourceManager.GetString("CE_NotConnected", resourceCulture);
            }
        }
        
        public static string CE_NotConnected1 {
            get {
                return ResourceManager.GetString("CE_NotConnected1", resourceCulture);
            }
        }
        
        public static string CE_ServiceStartingException {
            get {
                return ResourceManager.GetString("CE_ServiceStartingException", resourceCulture);
            }
        }
        
        public static string CEF_Error {
            get {
                return ResourceManager.GetString("CEF_Error", resourceCulture);
            }
        }
        
        public static string CEF_ErrorsDuringTransfers {
            get {
                return ResourceManager.GetString("CEF_ErrorsDuringTransfers", resourceCulture);
            }
        }
        
        public static string CEF_Information {
            get {
                return ResourceManager.GetString("CEF_Information", resourceCulture);
            }
        }
        
        public static string CEF_MessageHeader {
            get {
                return ResourceManager.GetString("CEF_MessageHeader", resourceCulture);
            }
        }
        
        public static string CEF_TimeHeader {
            get {
                return ResourceManager.GetString("CEF_TimeHeader", resourceCulture);
            }
        }
        
        public static string CEF_Title {
            get {
                return ResourceManager.GetString("CEF_Title", resourceCulture);
            }
        }
        
        public static string CEF_TypeHeader {
            get {
                return ResourceManager.GetString("CEF_TypeHeader", resourceCulture);
            }
        }
        
        public static string CFS_CannotRetrieveFolderDataException {
            get {
                return ResourceManager.GetString("CFS_CannotRetrieveFolderDataException", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string ChangeAvatar {
            get {
                return ResourceManager.GetString("ChangeAvatar", resourceCulture);
            }
        }
        
        public static string ChangeEMail {
            get {
                return ResourceManager.GetString("ChangeEMail", resourceCulture);
            }
        }
        
        public static string ChangeExtend {
            get {
                return ResourceManager.GetString("ChangeExtend", resourceCulture);
            }
        }
        
        public static string ChangeParametersMessage {
            get {
                return ResourceManager.GetString("ChangeParametersMessage", resourceCulture);
            }
        }
        
        public static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        public static string ChangeProxySettings {
            get {
                return ResourceManager.GetString("ChangeProxySettings", resourceCulture);
            }
        }
        
        public static string ChooseDaysOfMonth {
            get {
                return ResourceManager.GetString("ChooseDaysOfMonth", resourceCulture);
            }
        }
        
        public static string ChooseFilesBackupSchedule {
            get {
                return ResourceManager.GetString("ChooseFilesBackupSchedule", resourceCulture);
            }
        }
        
        public static string ChooseFilter {
            get {
                return ResourceManager.GetString("ChooseFilter", resourceCulture);
            }
        }
        
        public static string ChooseRemoteLocation {
            get {
                return ResourceManager.GetString("ChooseRemoteLocation", resourceCulture);
            }
        }
        
        public static string ChooseRemoteLocationSynchronization {
            get {
                return ResourceManager.GetString("ChooseRemoteLocationSynchronization", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string CLE_ConnectionLost {
            get {
                return ResourceManager.GetString("CLE_ConnectionLost", resourceCulture);
            }
        }
        
        public static string CLE_ConnectionLost1 {
            get {
                return ResourceManager.GetString("CLE_ConnectionLost1", resourceCulture);
            }
        }
        
        public static string CLF_NewSyncPlace {
            get {
                return ResourceManager.GetString("CLF_NewSyncPlace", resourceCulture);
            }
        }
        
        public static string CLF_OldSyncPlace {
            get {
                return ResourceManager.GetString("CLF_OldSyncPlace", resourceCulture);
            }
        }
        
        public static string CLI_NoDBAdded {
            get {
                return ResourceManager.GetString("CLI_NoDBAdded", resourceCulture);
            }
        }
        
        public static string ClientBootstraperNameExe {
            get {
                return ResourceManager.GetString("ClientBootstraperNameExe", resourceCulture);
            }
        }
        
        public static string ClientExpiredDetailedException {
            get {
                return ResourceManager.GetString("ClientExpiredDetailedException", resourceCulture);
            }
        }
        
        public static string CME_ConfigurationMissing {
            get {
                return ResourceManager.GetString("CME_ConfigurationMissing", resourceCulture);
            }
        }
        
        public static string CMIP_PathArrayEmpty {
            get {
                return ResourceManager.GetString("CMIP_PathArrayEmpty", resourceCulture);
            }
        }
        
        public static string COE_ConnectionOpeningException {
            get {
                return ResourceManager.GetString("COE_ConnectionOpeningException", resourceCulture);
            }
        }
        
        public static string COE_ConnectionOpeningException1 {
            get {
                return ResourceManager.GetString("COE_ConnectionOpeningException1", resourceCulture);
            }
        }
        
        public static string CompanyData {
            get {
                return ResourceManager.GetString("CompanyData", resourceCulture);
            }
        }
        
        public static string CompanyLogoMessage {
            get {
                return ResourceManager.GetString("CompanyLogoMessage", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        public static string CompanyName1 {
            get {
                return ResourceManager.GetString("CompanyName1", resourceCulture);
            }
        }
        
        public static string CompanyNameText {
            get {
                return ResourceManager.GetString("CompanyNameText", resourceCulture);
            }
        }
        
        public static string Compress {
            get {
                return ResourceManager.GetString("Compress", resourceCulture);
            }
        }
        
        public static string Compressed {
            get {
                return ResourceManager.GetString("Compressed", resourceCulture);
            }
        }
        
        public static string Compression {
            get {
                return ResourceManager.GetString("Compression", resourceCulture);
            }
        }
        
        public static string CompressionPackages {
            get {
                return ResourceManager.GetString("CompressionPackages", resourceCulture);
            }
        }
        
        public static string CompressionZIP {
            get {
                return ResourceManager.GetString("CompressionZIP", resourceCulture);
            }
        }
        
        public static string CompressUsingZIP {
            get {
                return ResourceManager.GetString("CompressUsingZIP", resourceCulture);
            }
        }
        
        public static string ComputerName {
            get {
                return ResourceManager.GetString("ComputerName", resourceCulture);
            }
        }
        
        public static string Configure {
            get {
                return ResourceManager.GetString("Configure", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteProfile {
            get {
                return ResourceManager.GetString("ConfirmDeleteProfile", resourceCulture);
            }
        }
        
        public static string ConnectingToServerInProgress {
            get {
                return ResourceManager.GetString("ConnectingToServerInProgress", resourceCulture);
            }
        }
        
        public static string ConnectionLostInfo {
            get {
                return ResourceManager.GetString("ConnectionLostInfo", resourceCulture);
            }
        }
        
        public static string ConnectionSettings {
            get {
                return ResourceManager.GetString("ConnectionSettings", resourceCulture);
            }
        }
        
        public static string CopyEmailToClipboard {
            get {
                return ResourceManager.GetString("CopyEmailToClipboard", resourceCulture);
            }
        }
        
        public static string CopyInBackgroundEnqueuedPopupInfo {
            get {
                return ResourceManager.GetString("CopyInBackgroundEnqueuedPopupInfo", resourceCulture);
            }
        }
        
        public static string CorporateAccountLabel {
            get {
                return ResourceManager.GetString("CorporateAccountLabel", resourceCulture);
            }
        }
        
        public static string CorporateInvitationType {
            get {
                return ResourceManager.GetString("CorporateInvitationType", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CPB_ValueArgumentNotInRange {
            get {
                return ResourceManager.GetString("CPB_ValueArgumentNotInRange", resourceCulture);
            }
        }
        
        public static string CPF_MaxDownloadLabel {
            get {
                return ResourceManager.GetString("CPF_MaxDownloadLabel", resourceCulture);
            }
        }
        
        public static string CPF_MaxUploadLabel {
            get {
                return ResourceManager.GetString("CPF_MaxUploadLabel", resourceCulture);
            }
        }
        
        public static string CPF_Restore {
            get {
                return ResourceManager.GetString("CPF_Restore", resourceCulture);
            }
        }
        
        public static string CPF_RestoreDefaults {
            get {
                return ResourceManager.GetString("CPF_RestoreDefaults", resourceCulture);
            }
        }
        
        public static string CPF_Text {
            get {
                return ResourceManager.GetString("CPF_Text", resourceCulture);
            }
        }
        
        public static string CPF_Title {
            get {
                return ResourceManager.GetString("CPF_Title", resourceCulture);
            }
        }
        
        public static string CR_DeleteOperationRecovery {
            get {
                return ResourceManager.GetString("CR_DeleteOperationRecovery", resourceCulture);
            }
        }
        
        public static string CR_RenameOperationRecovery {
            get {
                return ResourceManager.GetString("CR_RenameOperationRecovery", resourceCulture);
            }
        }
        
        public static string CRE_EncryptionFileError {
            get {
                return ResourceManager.GetString("CRE_EncryptionFileError", resourceCulture);
            }
        }
        
        public static string CRE_EncryptionKeyNotFound {
            get {
                return ResourceManager.GetString("CRE_EncryptionKeyNotFound", resourceCulture);
            }
        }
        
        public static string CRYPT_Encrypt {
            get {
                return ResourceManager.GetString("CRYPT_Encrypt", resourceCulture);
            }
        }
        
        public static string CryptKeyWarning1 {
            get {
                return ResourceManager.GetString("CryptKeyWarning1", resourceCulture);
            }
        }
        
        public static string CryptKeyWarning2 {
            get {
                return ResourceManager.GetString("CryptKeyWarning2", resourceCulture);
            }
        }
        
        public static string CryptKeyWarning3 {
            get {
                return ResourceManager.GetString("CryptKeyWarning3", resourceCulture);
            }
        }
        
        public static string CS_NotLoggedIn {
            get {
                return ResourceManager.GetString("CS_NotLoggedIn", resourceCulture);
            }
        }
        
        public static string CS_NotLoggedIn1 {
            get {
                return ResourceManager.GetString("CS_NotLoggedIn1", resourceCulture);
            }
        }
        
        public static string CSTSE_CannotShareToSelfExceptionMessage {
            get {
                return ResourceManager.GetString("CSTSE_CannotShareToSelfExceptionMessage", resourceCulture);
            }
        }
        
        public static string CTP_AreYouSure {
            get {
                return ResourceManager.GetString("CTP_AreYouSure", resourceCulture);
            }
        }
        
        public static string CTP_OperationNotAllowed {
            get {
                return ResourceManager.GetString("CTP_OperationNotAllowed", resourceCulture);
            }
        }
        
        public static string CTP_TaskCreationDateColumnText {
            get {
                return ResourceManager.GetString("CTP_TaskCreationDateColumnText", resourceCulture);
            }
        }
        
        public static string CTP_TaskTypeDatabase {
            get {
                return ResourceManager.GetString("CTP_TaskTypeDatabase", resourceCulture);
            }
        }
        
        public static string CTP_TaskTypeFiles {
            get {
                return ResourceManager.GetString("CTP_TaskTypeFiles", resourceCulture);
            }
        }
        
        public static string CurrentTransfers {
            get {
                return ResourceManager.GetString("CurrentTransfers", resourceCulture);
            }
        }
        
        public static string CypherKeyLoadingTitle {
            get {
                return ResourceManager.GetString("CypherKeyLoadingTitle", resourceCulture);
            }
        }
        
        public static string Daily {
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        public static string DailyNotificationsSubHeader {
            get {
                return ResourceManager.GetString("DailyNotificationsSubHeader", resourceCulture);
            }
        }
        
        public static string DailyRepeat {
            get {
                return ResourceManager.GetString("DailyRepeat", resourceCulture);
            }
        }
        
        public static string DataBackup {
            get {
                return ResourceManager.GetString("DataBackup", resourceCulture);
            }
        }
        
        public static string DatabaseAlreadyExistsInfo {
            get {
                return ResourceManager.GetString("DatabaseAlreadyExistsInfo", resourceCulture);
            }
        }
        
        public static string DatabaseBackupOptions {
            get {
                return ResourceManager.GetString("DatabaseBackupOptions", resourceCulture);
            }
        }
        
        public static string DatabaseBackups {
            get {
                return ResourceManager.GetString("DatabaseBackups", resourceCulture);
            }
        }
        
        public static string DatabaseBackupTooltip {
            get {
                return ResourceManager.GetString("DatabaseBackupTooltip", resourceCulture);
            }
        }
        
        public static string DatabaseProperties {
            get {
                return ResourceManager.GetString("DatabaseProperties", resourceCulture);
            }
        }
        
        public static string Databases {
            get {
                return ResourceManager.GetString("Databases", resourceCulture);
            }
        }
        
        public static string DatabaseServer {
            get {
                return ResourceManager.GetString("DatabaseServer", resourceCulture);
            }
        }
        
        public static string DatabasesFirstUppercase {
            get {
                return ResourceManager.GetString("DatabasesFirstUppercase", resourceCulture);
            }
        }
        
        public static string DatabasesListingInProgress {
            get {
                return ResourceManager.GetString("DatabasesListingInProgress", resourceCulture);
            }
        }
        
        public static string DatabasesMask {
            get {
                return ResourceManager.GetString("DatabasesMask", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DB_ConnectionFailedException {
            get {
                return ResourceManager.GetString("DB_ConnectionFailedException", resourceCulture);
            }
        }
        
        public static string DB_DatabaseNotFoundException {
            get {
                return ResourceManager.GetString("DB_DatabaseNotFoundException", resourceCulture);
            }
        }
        
        public static string DB_MaxNumberExceededException {
            get {
                return ResourceManager.GetString("DB_MaxNumberExceededException", resourceCulture);
            }
        }
        
        public static string DbBackup {
            get {
                return ResourceManager.GetString("DbBackup", resourceCulture);
            }
        }
        
        public static string DBScheduleNotEfficient {
            get {
                return ResourceManager.GetString("DBScheduleNotEfficient", resourceCulture);
            }
        }
        
        public static string DE_CannotAddElement {
            get {
                return ResourceManager.GetString("DE_CannotAddElement", resourceCulture);
            }
        }
        
        public static string DE_DirectoryFromFile {
            get {
                return ResourceManager.GetString("DE_DirectoryFromFile", resourceCulture);
            }
        }
        
        public static string DE_LocalPathEmpty {
            get {
                return ResourceManager.GetString("DE_LocalPathEmpty", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultBackupFolder {
            get {
                return ResourceManager.GetString("DefaultBackupFolder", resourceCulture);
            }
        }
        
        public static string DefaultDBScheduleName {
            get {
                return ResourceManager.GetString("DefaultDBScheduleName", resourceCulture);
            }
        }
        
        public static string DefaultFemale {
            get {
                return ResourceManager.GetString("DefaultFemale", resourceCulture);
            }
        }
        
        public static string DefaultFileScheduleName {
            get {
                return ResourceManager.GetString("DefaultFileScheduleName", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteFilterConfirmationText {
            get {
                return ResourceManager.GetString("DeleteFilterConfirmationText", resourceCulture);
            }
        }
        
        public static string DeleteScheduleConfirmationText {
            get {
                return ResourceManager.GetString("DeleteScheduleConfirmationText", resourceCulture);
            }
        }
        
        public static string DeleteServerTasksConfirmationText {
            get {
                return ResourceManager.GetString("DeleteServerTasksConfirmationText", resourceCulture);
            }
        }
        
        public static string DeleteTaskConfirmationText {
            get {
                return ResourceManager.GetString("DeleteTaskConfirmationText", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DetailedInformations {
            get {
                return ResourceManager.GetString("DetailedInformations", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string DiffDBBackupPath {
            get {
                return ResourceManager.GetString("DiffDBBackupPath", resourceCulture);
            }
        }
        
        public static string DiffentialBackup {
            get {
                return ResourceManager.GetString("DiffentialBackup", resourceCulture);
            }
        }
        
        public static string Differential {
            get {
                return ResourceManager.GetString("Differential", resourceCulture);
            }
        }
        
        public static string DiffFileNotApplicableInfo {
            get {
                return ResourceManager.GetString("DiffFileNotApplicableInfo", resourceCulture);
            }
        }
        
        public static string DiffRestoreInProgress {
            get {
                return ResourceManager.GetString("DiffRestoreInProgress", resourceCulture);
            }
        }
        
        public static string DirectoryCreateInProgress {
            get {
                return ResourceManager.GetString("DirectoryCreateInProgress", resourceCulture);
            }
        }
        
        public static string DirectoryWithFileOverwriteAttempt {
            get {
                return ResourceManager.GetString("DirectoryWithFileOverwriteAttempt", resourceCulture);
            }
        }
        
        public static string DisableBackup {
            get {
                return ResourceManager.GetString("DisableBackup", resourceCulture);
            }
        }
        
        public static string DisableSynchronizationConfirm {
            get {
                return ResourceManager.GetString("DisableSynchronizationConfirm", resourceCulture);
            }
        }
        
        public static string DisplayOptions {
            get {
                return ResourceManager.GetString("DisplayOptions", resourceCulture);
            }
        }
        
        public static string DoAlternateDatabaseBackup {
            get {
                return ResourceManager.GetString("DoAlternateDatabaseBackup", resourceCulture);
            }
        }
        
        public static string DoDuringEvery {
            get {
                return ResourceManager.GetString("DoDuringEvery", resourceCulture);
            }
        }
        
        public static string DoFromDuringEvery {
            get {
                return ResourceManager.GetString("DoFromDuringEvery", resourceCulture);
            }
        }
        
        public static string DoFullBackup {
            get {
                return ResourceManager.GetString("DoFullBackup", resourceCulture);
            }
        }
        
        public static string DontShowInFuture {
            get {
                return ResourceManager.GetString("DontShowInFuture", resourceCulture);
            }
        }
        
        public static string DoOneFullBackup {
            get {
                return ResourceManager.GetString("DoOneFullBackup", resourceCulture);
            }
        }
        
        public static string DoOnlyDifferentialDBBackup {
            get {
                return ResourceManager.GetString("DoOnlyDifferentialDBBackup", resourceCulture);
            }
        }
        
        public static string DoOnlyFullDBBackup {
            get {
                return ResourceManager.GetString("DoOnlyFullDBBackup", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DownloadData {
            get {
                return ResourceManager.GetString("DownloadData", resourceCulture);
            }
        }
        
        public static string DownloadDiffInfo {
            get {
                return ResourceManager.GetString("DownloadDiffInfo", resourceCulture);
            }
        }
        
        public static string DownloadFullInfo {
            get {
                return ResourceManager.GetString("DownloadFullInfo", resourceCulture);
            }
        }
        
        public static string DownloadSpeedLimit {
            get {
                return ResourceManager.GetString("DownloadSpeedLimit", resourceCulture);
            }
        }
        
        public static string DRBF_CancelAll {
            get {
                return ResourceManager.GetString("DRBF_CancelAll", resourceCulture);
            }
        }
        
        public static string DRBF_CancelAndDelete {
            get {
                return ResourceManager.GetString("DRBF_CancelAndDelete", resourceCulture);
            }
        }
        
        public static string DRBF_DoNothing {
            get {
                return ResourceManager.GetString("DRBF_DoNothing", resourceCulture);
            }
        }
        
        public static string DRBF_RecoverAll {
            get {
                return ResourceManager.GetString("DRBF_RecoverAll", resourceCulture);
            }
        }
        
        public static string DRBF_RecoverWithOverwrite {
            get {
                return ResourceManager.GetString("DRBF_RecoverWithOverwrite", resourceCulture);
            }
        }
        
        public static string DRBF_RecoveryPrompt {
            get {
                return ResourceManager.GetString("DRBF_RecoveryPrompt", resourceCulture);
            }
        }
        
        public static string DRBF_UncompletedOperationDescription {
            get {
                return ResourceManager.GetString("DRBF_UncompletedOperationDescription", resourceCulture);
            }
        }
        
        public static string Drive {
            get {
                return ResourceManager.GetString("Drive", resourceCulture);
            }
        }
        
        public static string DuringOnIdleTime {
            get {
                return ResourceManager.GetString("DuringOnIdleTime", resourceCulture);
            }
        }
        
        public static string DuringTransfer {
            get {
                return ResourceManager.GetString("DuringTransfer", resourceCulture);
            }
        }
        
        public static string E_Error {
            get {
                return ResourceManager.GetString("E_Error", resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionExpired {
            get {
                return ResourceManager.GetString("EC_ClientLangVersionExpired", resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionExpired1 {
            get {
                return ResourceManager.GetString("EC_ClientLangVersionExpired1", resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionNotExists {
            get {
                return ResourceManager.GetString("EC_ClientLangVersionNotExists", resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionNotExists1 {
            get {
                return ResourceManager.GetString("EC_ClientLangVersionNotExists1", resourceCulture);
            }
        }
        
        public static string EC_ClientVersionNotExists {
            get {
                return ResourceManager.GetString("EC_ClientVersionNotExists", resourceCulture);
            }
        }
        
        public static string EC_ClientVersionNotExists1 {
            get {
                return ResourceManager.GetString("EC_ClientVersionNotExists1", resourceCulture);
            }
        }
        
        public static string EC_LackOfTranslation {
            get {
                return ResourceManager.GetString("EC_LackOfTranslation", resourceCulture);
            }
        }
        
        public static string EC_LackOfTranslation1 {
            get {
                return ResourceManager.GetString("EC_LackOfTranslation1", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditDataButtonText {
            get {
                return ResourceManager.GetString("EditDataButtonText", resourceCulture);
            }
        }
        
        public static string EditInvitation {
            get {
                return ResourceManager.GetString("EditInvitation", resourceCulture);
            }
        }
        
        public static string EditSchedule {
            get {
                return ResourceManager.GetString("EditSchedule", resourceCulture);
            }
        }
        
        public static string ElementIsSynchronizedWarning {
            get {
                return ResourceManager.GetString("ElementIsSynchronizedWarning", resourceCulture);
            }
        }
        
        public static string ElementRemovalConfirm {
            get {
                return ResourceManager.GetString("ElementRemovalConfirm", resourceCulture);
            }
        }
        
        public static string EmailSended {
            get {
                return ResourceManager.GetString("EmailSended", resourceCulture);
            }
        }
        
        public static string EmptyPassword {
            get {
                return ResourceManager.GetString("EmptyPassword", resourceCulture);
            }
        }
        
        public static string EnableAnimations {
            get {
                return ResourceManager.GetString("EnableAnimations", resourceCulture);
            }
        }
        
        public static string EnableOverlays {
            get {
                return ResourceManager.GetString("EnableOverlays", resourceCulture);
            }
        }
        
        public static string EnableProxyCheckbox {
            get {
                return ResourceManager.GetString("EnableProxyCheckbox", resourceCulture);
            }
        }
        
        public static string EnableShadows {
            get {
                return ResourceManager.GetString("EnableShadows", resourceCulture);
            }
        }
        
        public static string EnableTransparency {
            get {
                return ResourceManager.GetString("EnableTransparency", resourceCulture);
            }
        }
        
        public static string EncryptionNotAvailable {
            get {
                return ResourceManager.GetString("EncryptionNotAvailable", resourceCulture);
            }
        }
        
        public static string EncryptionTipMessage {
            get {
                return ResourceManager.GetString("EncryptionTipMessage", resourceCulture);
            }
        }
        
        public static string EnterEMail {
            get {
                return ResourceManager.GetString("EnterEMail", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        public static string ErrorReport {
            get {
                return ResourceManager.GetString("ErrorReport", resourceCulture);
            }
        }
        
        public static string ErrorReportMessage {
            get {
                return ResourceManager.GetString("ErrorReportMessage", resourceCulture);
            }
        }
        
        public static string ErrorsOccured {
            get {
                return ResourceManager.GetString("ErrorsOccured", resourceCulture);
            }
        }
        
        public static string ET_SystemMessageWrapper {
            get {
                return ResourceManager.GetString("ET_SystemMessageWrapper", resourceCulture);
            }
        }
        
        public static string Every {
            get {
                return ResourceManager.GetString("Every", resourceCulture);
            }
        }
        
        public static string EveryDay {
            get {
                return ResourceManager.GetString("EveryDay", resourceCulture);
            }
        }
        
        public static string EveryMonth {
            get {
                return ResourceManager.GetString("EveryMonth", resourceCulture);
            }
        }
        
        public static string EveryWeek {
            get {
                return ResourceManager.GetString("EveryWeek", resourceCulture);
            }
        }
        
        public static string EX_CachedFileSystemExceptionMessage {
            get {
                return ResourceManager.GetString("EX_CachedFileSystemExceptionMessage", resourceCulture);
            }
        }
        
        public static string EX_CannotShareTwoFilesWithEqualNameToOneUserException {
            get {
                return ResourceManager.GetString("EX_CannotShareTwoFilesWithEqualNameToOneUserException", resourceCulture);
            }
        }
        
        public static string EX_IncorrectInputParameters {
            get {
                return ResourceManager.GetString("EX_IncorrectInputParameters", resourceCulture);
            }
        }
        
        public static string EX_SessionForciblyClosed {
            get {
                return ResourceManager.GetString("EX_SessionForciblyClosed", resourceCulture);
            }
        }
        
        public static string EX_SessionLimitExceeded {
            get {
                return ResourceManager.GetString("EX_SessionLimitExceeded", resourceCulture);
            }
        }
        
        public static string EX_UnknownErrorMessage {
            get {
                return ResourceManager.GetString("EX_UnknownErrorMessage", resourceCulture);
            }
        }
        
        public static string EX_UnknownInternalPriorityExceptionMessage {
            get {
                return ResourceManager.GetString("EX_UnknownInternalPriorityExceptionMessage", resourceCulture);
            }
        }
        
        public static string EX_UnknownPriorityExceptionMessage {
            get {
                return ResourceManager.GetString("EX_UnknownPriorityExceptionMessage", resourceCulture);
            }
        }
        
        public static string Example {
            get {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }
        
        public static string ExceptionDuringReadText {
            get {
                return ResourceManager.GetString("ExceptionDuringReadText", resourceCulture);
            }
        }
        
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        public static string Extend {
            get {
                return ResourceManager.GetString("Extend", resourceCulture);
            }
        }
        
        public static string Extensions {
            get {
                return ResourceManager.GetString("Extensions", resourceCulture);
            }
        }
        
        public static string ExtTTState_Completed {
            get {
                return ResourceManager.GetString("ExtTTState_Completed", resourceCulture);
            }
        }
        
        public static string ExtTTState_Connecting {
            get {
                return ResourceManager.GetString("ExtTTState_Connecting", resourceCulture);
            }
        }
        
        public static string ExtTTState_EvaluatingStreamSize {
            get {
                return ResourceManager.GetString("ExtTTState_EvaluatingStreamSize", resourceCulture);
            }
        }
        
        public static string ExtTTState_Stopped {
            get {
                return ResourceManager.GetString("ExtTTState_Stopped", resourceCulture);
            }
        }
        
        public static string ExtTTState_Transferring {
            get {
                return ResourceManager.GetString("ExtTTState_Transferring", resourceCulture);
            }
        }
        
        public static string ExtTTState_Waiting {
            get {
                return ResourceManager.GetString("ExtTTState_Waiting", resourceCulture);
            }
        }
        
        public static string ExtTTState_WaitingForStream {
            get {
                return ResourceManager.GetString("ExtTTState_WaitingForStream", resourceCulture);
            }
        }
        
        public static string FacadeNotLoggedIn {
            get {
                return ResourceManager.GetString("FacadeNotLoggedIn", resourceCulture);
            }
        }
        
        public static string Facebook {
            get {
                return ResourceManager.GetString("Facebook", resourceCulture);
            }
        }
        
        public static string FADE_FileAccessDenied {
            get {
                return ResourceManager.GetString("FADE_FileAccessDenied", resourceCulture);
            }
        }
        
        public static string FADE_FileAccessDenied1 {
            get {
                return ResourceManager.GetString("FADE_FileAccessDenied1", resourceCulture);
            }
        }
        
        public static string FADE_FunctionAccessDenied {
            get {
                return ResourceManager.GetString("FADE_FunctionAccessDenied", resourceCulture);
            }
        }
        
        public static string FADE_FunctionAccessDenied1 {
            get {
                return ResourceManager.GetString("FADE_FunctionAccessDenied1", resourceCulture);
            }
        }
        
        public static string FAEE_FileAlreadyExists {
            get {
                return ResourceManager.GetString("FAEE_FileAlreadyExists", resourceCulture);
            }
        }
        
        public static string FAEE_FileAlreadyExists1 {
            get {
                return ResourceManager.GetString("FAEE_FileAlreadyExists1", resourceCulture);
            }
        }
        
        public static string FAQHeader {
            get {
                return ResourceManager.GetString("FAQHeader", resourceCulture);
            }
        }
        
        public static string FAQMessage {
            get {
                return ResourceManager.GetString("FAQMessage", resourceCulture);
            }
        }
        
        public static string FAW_FidNotSpecified {
            get {
                return ResourceManager.GetString("FAW_FidNotSpecified", resourceCulture);
            }
        }
        
        public static string FAW_RaNotSpecified {
            get {
                return ResourceManager.GetString("FAW_RaNotSpecified", resourceCulture);
            }
        }
        
        public static string FAW_WaNotSpecified {
            get {
                return ResourceManager.GetString("FAW_WaNotSpecified", resourceCulture);
            }
        }
        
        public static string FE_AccessDenied {
            get {
                return ResourceManager.GetString("FE_AccessDenied", resourceCulture);
            }
        }
        
        public static string FE_AccountQuotaExceeded {
            get {
                return ResourceManager.GetString("FE_AccountQuotaExceeded", resourceCulture);
            }
        }
        
        public static string FE_AccountQuotaExceeded1 {
            get {
                return ResourceManager.GetString("FE_AccountQuotaExceeded1", resourceCulture);
            }
        }
        
        public static string FE_Default {
            get {
                return ResourceManager.GetString("FE_Default", resourceCulture);
            }
        }
        
        public static string FE_Error {
            get {
                return ResourceManager.GetString("FE_Error", resourceCulture);
            }
        }
        
        public static string FE_FileNotFound {
            get {
                return ResourceManager.GetString("FE_FileNotFound", resourceCulture);
            }
        }
        
        public static string FE_FileNotFound1 {
            get {
                return ResourceManager.GetString("FE_FileNotFound1", resourceCulture);
            }
        }
        
        public static string FE_InvalidFileName {
            get {
                return ResourceManager.GetString("FE_InvalidFileName", resourceCulture);
            }
        }
        
        public static string FE_InvalidPath {
            get {
                return ResourceManager.GetString("FE_InvalidPath", resourceCulture);
            }
        }
        
        public static string FE_InvalidPath1 {
            get {
                return ResourceManager.GetString("FE_InvalidPath1", resourceCulture);
            }
        }
        
        public static string FE_ParentNotFound {
            get {
                return ResourceManager.GetString("FE_ParentNotFound", resourceCulture);
            }
        }
        
        public static string FE_PathTooLong {
            get {
                return ResourceManager.GetString("FE_PathTooLong", resourceCulture);
            }
        }
        
        public static string FE_PathTooLong1 {
            get {
                return ResourceManager.GetString("FE_PathTooLong1", resourceCulture);
            }
        }
        
        public static string FE_UserNotFound {
            get {
                return ResourceManager.GetString("FE_UserNotFound", resourceCulture);
            }
        }
        
        public static string FEM_TaskDownload {
            get {
                return ResourceManager.GetString("FEM_TaskDownload", resourceCulture);
            }
        }
        
        public static string FEM_TaskDownload1 {
            get {
                return ResourceManager.GetString("FEM_TaskDownload1", resourceCulture);
            }
        }
        
        public static string FEM_TaskExecuteLocally {
            get {
                return ResourceManager.GetString("FEM_TaskExecuteLocally", resourceCulture);
            }
        }
        
        public static string FEM_TaskExecuteLocally1 {
            get {
                return ResourceManager.GetString("FEM_TaskExecuteLocally1", resourceCulture);
            }
        }
        
        public static string FileBackup {
            get {
                return ResourceManager.GetString("FileBackup", resourceCulture);
            }
        }
        
        public static string FileBackupTooltip {
            get {
                return ResourceManager.GetString("FileBackupTooltip", resourceCulture);
            }
        }
        
        public static string FileGroupPermissions {
            get {
                return ResourceManager.GetString("FileGroupPermissions", resourceCulture);
            }
        }
        
        public static string FileIsUncompleted {
            get {
                return ResourceManager.GetString("FileIsUncompleted", resourceCulture);
            }
        }
        
        public static string FileMask {
            get {
                return ResourceManager.GetString("FileMask", resourceCulture);
            }
        }
        
        public static string FileOrDirectoryAlreadyExists {
            get {
                return ResourceManager.GetString("FileOrDirectoryAlreadyExists", resourceCulture);
            }
        }
        
        public static string FileOthersPermissions {
            get {
                return ResourceManager.GetString("FileOthersPermissions", resourceCulture);
            }
        }
        
        public static string FileRemovalWarning {
            get {
                return ResourceManager.GetString("FileRemovalWarning", resourceCulture);
            }
        }
        
        public static string FilesBackup {
            get {
                return ResourceManager.GetString("FilesBackup", resourceCulture);
            }
        }
        
        public static string FilesBackupWizardTitle {
            get {
                return ResourceManager.GetString("FilesBackupWizardTitle", resourceCulture);
            }
        }
        
        public static string FilesFoldersGroup {
            get {
                return ResourceManager.GetString("FilesFoldersGroup", resourceCulture);
            }
        }
        
        public static string FileSharingLinkTooltip {
            get {
                return ResourceManager.GetString("FileSharingLinkTooltip", resourceCulture);
            }
        }
        
        public static string FileSizeExceededExcepton {
            get {
                return ResourceManager.GetString("FileSizeExceededExcepton", resourceCulture);
            }
        }
        
        public static string FilesSynchronizationWizardTitle {
            get {
                return ResourceManager.GetString("FilesSynchronizationWizardTitle", resourceCulture);
            }
        }
        
        public static string FileTransfers {
            get {
                return ResourceManager.GetString("FileTransfers", resourceCulture);
            }
        }
        
        public static string FileWithDirectoryOverwriteAttempt {
            get {
                return ResourceManager.GetString("FileWithDirectoryOverwriteAttempt", resourceCulture);
            }
        }
        
        public static string FilterNameAlreadyExists {
            get {
                return ResourceManager.GetString("FilterNameAlreadyExists", resourceCulture);
            }
        }
        
        public static string FilterNameCannotBeNull {
            get {
                return ResourceManager.GetString("FilterNameCannotBeNull", resourceCulture);
            }
        }
        
        public static string FiltersWorkspaceHeader {
            get {
                return ResourceManager.GetString("FiltersWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string FiltersWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("FiltersWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string FNFOSE_FileNotFound {
            get {
                return ResourceManager.GetString("FNFOSE_FileNotFound", resourceCulture);
            }
        }
        
        public static string FNFOSE_FileNotFound1 {
            get {
                return ResourceManager.GetString("FNFOSE_FileNotFound1", resourceCulture);
            }
        }
        
        public static string FolderName {
            get {
                return ResourceManager.GetString("FolderName", resourceCulture);
            }
        }
        
        public static string FolderPathIsInvalid {
            get {
                return ResourceManager.GetString("FolderPathIsInvalid", resourceCulture);
            }
        }
        
        public static string FolderSharingLinkTooltip {
            get {
                return ResourceManager.GetString("FolderSharingLinkTooltip", resourceCulture);
            }
        }
        
        public static string ForceHashsumCheckboxText {
            get {
                return ResourceManager.GetString("ForceHashsumCheckboxText", resourceCulture);
            }
        }
        
        public static string ForceVSS {
            get {
                return ResourceManager.GetString("ForceVSS", resourceCulture);
            }
        }
        
        public static string ForceVSSCheckboxText {
            get {
                return ResourceManager.GetString("ForceVSSCheckboxText", resourceCulture);
            }
        }
        
        public static string ForgetCypherKeyWarnInfo {
            get {
                return ResourceManager.GetString("ForgetCypherKeyWarnInfo", resourceCulture);
            }
        }
        
        public static string FPF_Added {
            get {
                return ResourceManager.GetString("FPF_Added", resourceCulture);
            }
        }
        
        public static string FPF_LocalPathLabel {
            get {
                return ResourceManager.GetString("FPF_LocalPathLabel", resourceCulture);
            }
        }
        
        public static string FPF_NameLabel {
            get {
                return ResourceManager.GetString("FPF_NameLabel", resourceCulture);
            }
        }
        
        public static string FPF_RemotePathLabel {
            get {
                return ResourceManager.GetString("FPF_RemotePathLabel", resourceCulture);
            }
        }
        
        public static string FPF_VersionNumberColumnName {
            get {
                return ResourceManager.GetString("FPF_VersionNumberColumnName", resourceCulture);
            }
        }
        
        public static string FromTime {
            get {
                return ResourceManager.GetString("FromTime", resourceCulture);
            }
        }
        
        public static string FSC_FilesEmpty {
            get {
                return ResourceManager.GetString("FSC_FilesEmpty", resourceCulture);
            }
        }
        
        public static string FSC_RootNotFound {
            get {
                return ResourceManager.GetString("FSC_RootNotFound", resourceCulture);
            }
        }
        
        public static string FSE_FileFromFolder {
            get {
                return ResourceManager.GetString("FSE_FileFromFolder", resourceCulture);
            }
        }
        
        public static string FSE_OverflowException {
            get {
                return ResourceManager.GetString("FSE_OverflowException", resourceCulture);
            }
        }
        
        public static string FSE_OverflowException1 {
            get {
                return ResourceManager.GetString("FSE_OverflowException1", resourceCulture);
            }
        }
        
        public static string FSEIND_Error {
            get {
                return ResourceManager.GetString("FSEIND_Error", resourceCulture);
            }
        }
        
        public static string FSENFE_Error {
            get {
                return ResourceManager.GetString("FSENFE_Error", resourceCulture);
            }
        }
        
        public static string FSM_ActionNotSupported {
            get {
                return ResourceManager.GetString("FSM_ActionNotSupported", resourceCulture);
            }
        }
        
        public static string FSM_CannotAddFile {
            get {
                return ResourceManager.GetString("FSM_CannotAddFile", resourceCulture);
            }
        }
        
        public static string FSM_CannotOverwriteFolder {
            get {
                return ResourceManager.GetString("FSM_CannotOverwriteFolder", resourceCulture);
            }
        }
        
        public static string FSM_CannotRestartTransfer {
            get {
                return ResourceManager.GetString("FSM_CannotRestartTransfer", resourceCulture);
            }
        }
        
        public static string FSM_CannotSynchronize {
            get {
                return ResourceManager.GetString("FSM_CannotSynchronize", resourceCulture);
            }
        }
        
        public static string FSM_CurrentFileNameEmpty {
            get {
                return ResourceManager.GetString("FSM_CurrentFileNameEmpty", resourceCulture);
            }
        }
        
        public static string FSM_FileExistsOnLocalFS {
            get {
                return ResourceManager.GetString("FSM_FileExistsOnLocalFS", resourceCulture);
            }
        }
        
        public static string FSM_FileNotFound {
            get {
                return ResourceManager.GetString("FSM_FileNotFound", resourceCulture);
            }
        }
        
        public static string FSM_MovingToItself {
            get {
                return ResourceManager.GetString("FSM_MovingToItself", resourceCulture);
            }
        }
        
        public static string FSM_MovingToOthersSharedDirectory {
            get {
                return ResourceManager.GetString("FSM_MovingToOthersSharedDirectory", resourceCulture);
            }
        }
        
        public static string FSM_MovingToSubdirectory {
            get {
                return ResourceManager.GetString("FSM_MovingToSubdirectory", resourceCulture);
            }
        }
        
        public static string FSM_MovingToSubdirectory1 {
            get {
                return ResourceManager.GetString("FSM_MovingToSubdirectory1", resourceCulture);
            }
        }
        
        public static string FSM_OverwritngIncompatibleElement {
            get {
                return ResourceManager.GetString("FSM_OverwritngIncompatibleElement", resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFound {
            get {
                return ResourceManager.GetString("FSM_ParentNotFound", resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFoundException {
            get {
                return ResourceManager.GetString("FSM_ParentNotFoundException", resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFoundException2 {
            get {
                return ResourceManager.GetString("FSM_ParentNotFoundException2", resourceCulture);
            }
        }
        
        public static string FSM_RemotePath {
            get {
                return ResourceManager.GetString("FSM_RemotePath", resourceCulture);
            }
        }
        
        public static string FSM_SourceParentNotFound {
            get {
                return ResourceManager.GetString("FSM_SourceParentNotFound", resourceCulture);
            }
        }
        
        public static string FSM_UnsupportedTransferAction {
            get {
                return ResourceManager.GetString("FSM_UnsupportedTransferAction", resourceCulture);
            }
        }
        
        public static string FTP_InvalidPath {
            get {
                return ResourceManager.GetString("FTP_InvalidPath", resourceCulture);
            }
        }
        
        public static string FTP_TaskType {
            get {
                return ResourceManager.GetString("FTP_TaskType", resourceCulture);
            }
        }
        
        public static string Full {
            get {
                return ResourceManager.GetString("Full", resourceCulture);
            }
        }
        
        public static string FullDBBackupPath {
            get {
                return ResourceManager.GetString("FullDBBackupPath", resourceCulture);
            }
        }
        
        public static string FullRestoreInProgress {
            get {
                return ResourceManager.GetString("FullRestoreInProgress", resourceCulture);
            }
        }
        
        public static string FunctionUnavailableChangePlan {
            get {
                return ResourceManager.GetString("FunctionUnavailableChangePlan", resourceCulture);
            }
        }
        
        public static string FunctionUnavailableError {
            get {
                return ResourceManager.GetString("FunctionUnavailableError", resourceCulture);
            }
        }
        
        public static string FUVC_FileUnderVersionControlException {
            get {
                return ResourceManager.GetString("FUVC_FileUnderVersionControlException", resourceCulture);
            }
        }
        
        public static string FVNFOSE_VersionNotFound {
            get {
                return ResourceManager.GetString("FVNFOSE_VersionNotFound", resourceCulture);
            }
        }
        
        public static string FW_CannotReassignId {
            get {
                return ResourceManager.GetString("FW_CannotReassignId", resourceCulture);
            }
        }
        
        public static string FW_FileNotFound {
            get {
                return ResourceManager.GetString("FW_FileNotFound", resourceCulture);
            }
        }
        
        public static string FW_IdNotSpecified {
            get {
                return ResourceManager.GetString("FW_IdNotSpecified", resourceCulture);
            }
        }
        
        public static string FW_IncompatibileType {
            get {
                return ResourceManager.GetString("FW_IncompatibileType", resourceCulture);
            }
        }
        
        public static string FW_ParentNotSpecified {
            get {
                return ResourceManager.GetString("FW_ParentNotSpecified", resourceCulture);
            }
        }
        
        public static string FW_ParentNotSpecified1 {
            get {
                return ResourceManager.GetString("FW_ParentNotSpecified1", resourceCulture);
            }
        }
        
        public static string FW_UnknownRecoveryState {
            get {
                return ResourceManager.GetString("FW_UnknownRecoveryState", resourceCulture);
            }
        }
        
        public static string FW_UnknownRecoveryState1 {
            get {
                return ResourceManager.GetString("FW_UnknownRecoveryState1", resourceCulture);
            }
        }
        
        public static string FW_UnknownStatus {
            get {
                return ResourceManager.GetString("FW_UnknownStatus", resourceCulture);
            }
        }
        
        public static string FW_UnknownStatus1 {
            get {
                return ResourceManager.GetString("FW_UnknownStatus1", resourceCulture);
            }
        }
        
        public static string GADRW_ResponsePartsMissing {
            get {
                return ResourceManager.GetString("GADRW_ResponsePartsMissing", resourceCulture);
            }
        }
        
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        public static string GeneralOptions {
            get {
                return ResourceManager.GetString("GeneralOptions", resourceCulture);
            }
        }
        
        public static string GenerateCypherKeyText {
            get {
                return ResourceManager.GetString("GenerateCypherKeyText", resourceCulture);
            }
        }
        
        public static string GenerateLink {
            get {
                return ResourceManager.GetString("GenerateLink", resourceCulture);
            }
        }
        
        public static string GigabytesAbbrev {
            get {
                return ResourceManager.GetString("GigabytesAbbrev", resourceCulture);
            }
        }
        
        public static string GoToPreviousFolder {
            get {
                return ResourceManager.GetString("GoToPreviousFolder", resourceCulture);
            }
        }
        
        public static string GotoWWW {
            get {
                return ResourceManager.GetString("GotoWWW", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string GuiInitializationSplashText {
            get {
                return ResourceManager.GetString("GuiInitializationSplashText", resourceCulture);
            }
        }
        
        public static string HelloInvocation {
            get {
                return ResourceManager.GetString("HelloInvocation", resourceCulture);
            }
        }
        
        public static string HelpInfo1 {
            get {
                return ResourceManager.GetString("HelpInfo1", resourceCulture);
            }
        }
        
        public static string HelpInfo2 {
            get {
                return ResourceManager.GetString("HelpInfo2", resourceCulture);
            }
        }
        
        public static string HelpWorkspaceHeader {
            get {
                return ResourceManager.GetString("HelpWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string HelpWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("HelpWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string HiddenFilesDeny {
            get {
                return ResourceManager.GetString("HiddenFilesDeny", resourceCulture);
            }
        }
        
        public static string HideWindow {
            get {
                return ResourceManager.GetString("HideWindow", resourceCulture);
            }
        }
        
        public static string Host {
            get {
                return ResourceManager.GetString("Host", resourceCulture);
            }
        }
        
        public static string GalraRixDrive {
            get {
                return ResourceManager.GetString("GalraRixDrive", resourceCulture);
            }
        }
        
        public static string IBardDrive {
            get {
                return ResourceManager.GetString("IBardDrive", resourceCulture);
            }
        }
        
        public static string IBardPathNotExist {
            get {
                return ResourceManager.GetString("IBardPathNotExist", resourceCulture);
            }
        }
        
        public static string IBLogin {
            get {
                return ResourceManager.GetString("IBLogin", resourceCulture);
            }
        }
        
        public static string IBPassword {
            get {
                return ResourceManager.GetString("IBPassword", resourceCulture);
            }
        }
        
        public static string ICRM_Termination {
            get {
                return ResourceManager.GetString("ICRM_Termination", resourceCulture);
            }
        }
        
        public static string IE_BasicMessage {
            get {
                return ResourceManager.GetString("IE_BasicMessage", resourceCulture);
            }
        }
        
        public static string IE_BasicMessage1 {
            get {
                return ResourceManager.GetString("IE_BasicMessage1", resourceCulture);
            }
        }
        
        public static string IE_InternalError {
            get {
                return ResourceManager.GetString("IE_InternalError", resourceCulture);
            }
        }
        
        public static string IETempBackupDeny {
            get {
                return ResourceManager.GetString("IETempBackupDeny", resourceCulture);
            }
        }
        
        public static string IfDifferentialDBBackupNotPossibleDoFull {
            get {
                return ResourceManager.GetString("IfDifferentialDBBackupNotPossibleDoFull", resourceCulture);
            }
        }
        
        public static string IfDifferentialDBBackupNotPossibleSkip {
            get {
                return ResourceManager.GetString("IfDifferentialDBBackupNotPossibleSkip", resourceCulture);
            }
        }
        
        public static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }
        
        public static string ILM_FileNotExist {
            get {
                return ResourceManager.GetString("ILM_FileNotExist", resourceCulture);
            }
        }
        
        public static string Including {
            get {
                return ResourceManager.GetString("Including", resourceCulture);
            }
        }
        
        public static string IncompatibleFamilyInfo {
            get {
                return ResourceManager.GetString("IncompatibleFamilyInfo", resourceCulture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        public static string InstallMajorVersion {
            get {
                return ResourceManager.GetString("InstallMajorVersion", resourceCulture);
            }
        }
        
        public static string InvalidComputerName {
            get {
                return ResourceManager.GetString("InvalidComputerName", resourceCulture);
            }
        }
        
        public static string InvitaionType {
            get {
                return ResourceManager.GetString("InvitaionType", resourceCulture);
            }
        }
        
        public static string InvitationPreview {
            get {
                return ResourceManager.GetString("InvitationPreview", resourceCulture);
            }
        }
        
        public static string InvitationRecipientNotSetOrIncorrectInfo {
            get {
                return ResourceManager.GetString("InvitationRecipientNotSetOrIncorrectInfo", resourceCulture);
            }
        }
        
        public static string InviteFriend {
            get {
                return ResourceManager.GetString("InviteFriend", resourceCulture);
            }
        }
        
        public static string IsVersioning {
            get {
                return ResourceManager.GetString("IsVersioning", resourceCulture);
            }
        }
        
        public static string KeyStatusPhrase {
            get {
                return ResourceManager.GetString("KeyStatusPhrase", resourceCulture);
            }
        }
        
        public static string KGENF_Title {
            get {
                return ResourceManager.GetString("KGENF_Title", resourceCulture);
            }
        }
        
        public static string KGENF_Warning {
            get {
                return ResourceManager.GetString("KGENF_Warning", resourceCulture);
            }
        }
        
        public static string KilobytesAbbrev {
            get {
                return ResourceManager.GetString("KilobytesAbbrev", resourceCulture);
            }
        }
        
        public static string L_ErrorMsg {
            get {
                return ResourceManager.GetString("L_ErrorMsg", resourceCulture);
            }
        }
        
        public static string L_Notes {
            get {
                return ResourceManager.GetString("L_Notes", resourceCulture);
            }
        }
        
        public static string L_ThreadException {
            get {
                return ResourceManager.GetString("L_ThreadException", resourceCulture);
            }
        }
        
        public static string L_Type {
            get {
                return ResourceManager.GetString("L_Type", resourceCulture);
            }
        }
        
        public static string L_TypeToString {
            get {
                return ResourceManager.GetString("L_TypeToString", resourceCulture);
            }
        }
        
        public static string L_UnhandledException {
            get {
                return ResourceManager.GetString("L_UnhandledException", resourceCulture);
            }
        }
        
        public static string L_UnhandledException2 {
            get {
                return ResourceManager.GetString("L_UnhandledException2", resourceCulture);
            }
        }
        
        public static string LackOfPermissionsInfo {
            get {
                return ResourceManager.GetString("LackOfPermissionsInfo", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string LastBackup {
            get {
                return ResourceManager.GetString("LastBackup", resourceCulture);
            }
        }
        
        public static string LearnMore {
            get {
                return ResourceManager.GetString("LearnMore", resourceCulture);
            }
        }
        
        public static string LF_CantRemoveLoggedUser {
            get {
                return ResourceManager.GetString("LF_CantRemoveLoggedUser", resourceCulture);
            }
        }
        
        public static string LF_CreateAccountButtonText {
            get {
                return ResourceManager.GetString("LF_CreateAccountButtonText", resourceCulture);
            }
        }
        
        public static string LF_DefaultProfileCheckBox {
            get {
                return ResourceManager.GetString("LF_DefaultProfileCheckBox", resourceCulture);
            }
        }
        
        public static string LF_DefaultText {
            get {
                return ResourceManager.GetString("LF_DefaultText", resourceCulture);
            }
        }
        
        public static string LF_DeleteProfile {
            get {
                return ResourceManager.GetString("LF_DeleteProfile", resourceCulture);
            }
        }
        
        public static string LF_LoginFailedMessage {
            get {
                return ResourceManager.GetString("LF_LoginFailedMessage", resourceCulture);
            }
        }
        
        public static string LF_LogOnButtonText {
            get {
                return ResourceManager.GetString("LF_LogOnButtonText", resourceCulture);
            }
        }
        
        public static string LF_PasswordLabelText {
            get {
                return ResourceManager.GetString("LF_PasswordLabelText", resourceCulture);
            }
        }
        
        public static string LF_RememberPasswordCheckBox {
            get {
                return ResourceManager.GetString("LF_RememberPasswordCheckBox", resourceCulture);
            }
        }
        
        public static string LF_RetrievePasswordButtonText {
            get {
                return ResourceManager.GetString("LF_RetrievePasswordButtonText", resourceCulture);
            }
        }
        
        public static string LF_RunAtStartupCheckBox {
            get {
                return ResourceManager.GetString("LF_RunAtStartupCheckBox", resourceCulture);
            }
        }
        
        public static string LF_SettingsText {
            get {
                return ResourceManager.GetString("LF_SettingsText", resourceCulture);
            }
        }
        
        public static string LF_Text {
            get {
                return ResourceManager.GetString("LF_Text", resourceCulture);
            }
        }
        
        public static string LF_Title {
            get {
                return ResourceManager.GetString("LF_Title", resourceCulture);
            }
        }
        
        public static string LF_UserNameLabelText {
            get {
                return ResourceManager.GetString("LF_UserNameLabelText", resourceCulture);
            }
        }
        
        public static string LFMC_Address {
            get {
                return ResourceManager.GetString("LFMC_Address", resourceCulture);
            }
        }
        
        public static string LFS_ElementAlreadyExist {
            get {
                return ResourceManager.GetString("LFS_ElementAlreadyExist", resourceCulture);
            }
        }
        
        public static string LFS_ForbidenForBackuped {
            get {
                return ResourceManager.GetString("LFS_ForbidenForBackuped", resourceCulture);
            }
        }
        
        public static string LFS_IncompatibleElement {
            get {
                return ResourceManager.GetString("LFS_IncompatibleElement", resourceCulture);
            }
        }
        
        public static string LINK_HelpEMail {
            get {
                return ResourceManager.GetString("LINK_HelpEMail", resourceCulture);
            }
        }
        
        public static string ListingServerDatabasesInProgress {
            get {
                return ResourceManager.GetString("ListingServerDatabasesInProgress", resourceCulture);
            }
        }
        
        public static string LMFC_AutoStatusText {
            get {
                return ResourceManager.GetString("LMFC_AutoStatusText", resourceCulture);
            }
        }
        
        public static string LMFC_BackupColumnHeader {
            get {
                return ResourceManager.GetString("LMFC_BackupColumnHeader", resourceCulture);
            }
        }
        
        public static string LMFC_BackupToIBardLabel {
            get {
                return ResourceManager.GetString("LMFC_BackupToIBardLabel", resourceCulture);
            }
        }
        
        public static string LMFC_BackupToIBardToolTip {
            get {
                return ResourceManager.GetString("LMFC_BackupToIBardToolTip", resourceCulture);
            }
        }
        
        public static string LMFC_CannotOpenPath {
            get {
                return ResourceManager.GetString("LMFC_CannotOpenPath", resourceCulture);
            }
        }
        
        public static string LMFC_CopyStatusText {
            get {
                return ResourceManager.GetString("LMFC_CopyStatusText", resourceCulture);
            }
        }
        
        public static string LMFC_CopyToIBardLabel {
            get {
                return ResourceManager.GetString("LMFC_CopyToIBardLabel", resourceCulture);
            }
        }
        
        public static string LMFC_CopyToIBardToolTip {
            get {
                return ResourceManager.GetString("LMFC_CopyToIBardToolTip", resourceCulture);
            }
        }
        
        public static string LMFC_GoToParentDirectory {
            get {
                return ResourceManager.GetString("LMFC_GoToParentDirectory", resourceCulture);
            }
        }
        
        public static string LMFC_NameColumnHeader {
            get {
                return ResourceManager.GetString("LMFC_NameColumnHeader", resourceCulture);
            }
        }
        
        public static string LMFC_ProcessingStatusText {
            get {
                return ResourceManager.GetString("LMFC_ProcessingStatusText", resourceCulture);
            }
        }
        
        public static string LMFC_RemoveFromIBardLabel {
            get {
                return ResourceManager.GetString("LMFC_RemoveFromIBardLabel", resourceCulture);
            }
        }
        
        public static string LMFC_RemoveFromIBardToolTip {
            get {
                return ResourceManager.GetString("LMFC_RemoveFromIBardToolTip", resourceCulture);
            }
        }
        
        public static string LMFC_SizeColumnHeader {
            get {
                return ResourceManager.GetString("LMFC_SizeColumnHeader", resourceCulture);
            }
        }
        
        public static string LMFC_SynchronizeToIBardLabel {
            get {
                return ResourceManager.GetString("LMFC_SynchronizeToIBardLabel", resourceCulture);
            }
        }
        
        public static string LMFC_SynchronizeToIBardToolTip {
            get {
                return ResourceManager.GetString("LMFC_SynchronizeToIBardToolTip", resourceCulture);
            }
        }
        
        public static string LMFC_TypeColumnHeader {
            get {
                return ResourceManager.GetString("LMFC_TypeColumnHeader", resourceCulture);
            }
        }
        
        public static string LMFC_UnknownStatusText {
            get {
                return ResourceManager.GetString("LMFC_UnknownStatusText", resourceCulture);
            }
        }
        
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        public static string LocalFileNotFoundUnderPathException {
            get {
                return ResourceManager.GetString("LocalFileNotFoundUnderPathException", resourceCulture);
            }
        }
        
        public static string Localization {
            get {
                return ResourceManager.GetString("Localization", resourceCulture);
            }
        }
        
        public static string LockingDatabaseInProgress {
            get {
                return ResourceManager.GetString("LockingDatabaseInProgress", resourceCulture);
            }
        }
        
        public static string LOE_AccountExpired {
            get {
                return ResourceManager.GetString("LOE_AccountExpired", resourceCulture);
            }
        }
        
        public static string LOE_AccountNotActivated {
            get {
                return ResourceManager.GetString("LOE_AccountNotActivated", resourceCulture);
            }
        }
        
        public static string LOE_AccountNotActivated1 {
            get {
                return ResourceManager.GetString("LOE_AccountNotActivated1", resourceCulture);
            }
        }
        
        public static string LOE_AccountNotFound {
            get {
                return ResourceManager.GetString("LOE_AccountNotFound", resourceCulture);
            }
        }
        
        public static string LOE_AccountNotFound1 {
            get {
                return ResourceManager.GetString("LOE_AccountNotFound1", resourceCulture);
            }
        }
        
        public static string LOE_Default {
            get {
                return ResourceManager.GetString("LOE_Default", resourceCulture);
            }
        }
        
        public static string LOE_IncorectLoginOrPassword {
            get {
                return ResourceManager.GetString("LOE_IncorectLoginOrPassword", resourceCulture);
            }
        }
        
        public static string LOE_IncorrectLogin {
            get {
                return ResourceManager.GetString("LOE_IncorrectLogin", resourceCulture);
            }
        }
        
        public static string LOE_IncorrectPassword {
            get {
                return ResourceManager.GetString("LOE_IncorrectPassword", resourceCulture);
            }
        }
        
        public static string LOE_IncorrectSid {
            get {
                return ResourceManager.GetString("LOE_IncorrectSid", resourceCulture);
            }
        }
        
        public static string LOE_IncorrectSid1 {
            get {
                return ResourceManager.GetString("LOE_IncorrectSid1", resourceCulture);
            }
        }
        
        public static string LOE_InvalidSession {
            get {
                return ResourceManager.GetString("LOE_InvalidSession", resourceCulture);
            }
        }
        
        public static string LOE_LicenceNotAccepted {
            get {
                return ResourceManager.GetString("LOE_LicenceNotAccepted", resourceCulture);
            }
        }
        
        public static string LOE_LicenceNotAccepted1 {
            get {
                return ResourceManager.GetString("LOE_LicenceNotAccepted1", resourceCulture);
            }
        }
        
        public static string LOE_LogOnError {
            get {
                return ResourceManager.GetString("LOE_LogOnError", resourceCulture);
            }
        }
        
        public static string LOE_SidAlreadyRegistered {
            get {
                return ResourceManager.GetString("LOE_SidAlreadyRegistered", resourceCulture);
            }
        }
        
        public static string LOE_SidAlreadyRegistered1 {
            get {
                return ResourceManager.GetString("LOE_SidAlreadyRegistered1", resourceCulture);
            }
        }
        
        public static string LOE_SidNumberExceed {
            get {
                return ResourceManager.GetString("LOE_SidNumberExceed", resourceCulture);
            }
        }
        
        public static string LOE_SidNumberExceed1 {
            get {
                return ResourceManager.GetString("LOE_SidNumberExceed1", resourceCulture);
            }
        }
        
        public static string LOF_ErrorOpeningBrowser {
            get {
                return ResourceManager.GetString("LOF_ErrorOpeningBrowser", resourceCulture);
            }
        }
        
        public static string LOF_ListDefaultProfilePostfix {
            get {
                return ResourceManager.GetString("LOF_ListDefaultProfilePostfix", resourceCulture);
            }
        }
        
        public static string LoggingSplashText {
            get {
                return ResourceManager.GetString("LoggingSplashText", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LoginOrEmail {
            get {
                return ResourceManager.GetString("LoginOrEmail", resourceCulture);
            }
        }
        
        public static string LogsSendingFailedMessage {
            get {
                return ResourceManager.GetString("LogsSendingFailedMessage", resourceCulture);
            }
        }
        
        public static string LogsSendingFinish {
            get {
                return ResourceManager.GetString("LogsSendingFinish", resourceCulture);
            }
        }
        
        public static string LogsSendingInProgress {
            get {
                return ResourceManager.GetString("LogsSendingInProgress", resourceCulture);
            }
        }
        
        public static string MAF_Move {
            get {
                return ResourceManager.GetString("MAF_Move", resourceCulture);
            }
        }
        
        public static string MAF_NewSyncPlace {
            get {
                return ResourceManager.GetString("MAF_NewSyncPlace", resourceCulture);
            }
        }
        
        public static string MAF_OldSyncPlace {
            get {
                return ResourceManager.GetString("MAF_OldSyncPlace", resourceCulture);
            }
        }
        
        public static string MAF_SelectDistInfo {
            get {
                return ResourceManager.GetString("MAF_SelectDistInfo", resourceCulture);
            }
        }
        
        public static string MAF_Text {
            get {
                return ResourceManager.GetString("MAF_Text", resourceCulture);
            }
        }
        
        public static string MAF_Title {
            get {
                return ResourceManager.GetString("MAF_Title", resourceCulture);
            }
        }
        
        public static string MajorVersionAvaliable {
            get {
                return ResourceManager.GetString("MajorVersionAvaliable", resourceCulture);
            }
        }
        
        public static string ManageSubaccounts {
            get {
                return ResourceManager.GetString("ManageSubaccounts", resourceCulture);
            }
        }
        
        public static string MangeProxy {
            get {
                return ResourceManager.GetString("MangeProxy", resourceCulture);
            }
        }
        
        public static string MaxSize {
            get {
                return ResourceManager.GetString("MaxSize", resourceCulture);
            }
        }
        
        public static string MC_DisableSynchronizationRootRequiredQuestion {
            get {
                return ResourceManager.GetString("MC_DisableSynchronizationRootRequiredQuestion", resourceCulture);
            }
        }
        
        public static string MegabytesAbbrev {
            get {
                return ResourceManager.GetString("MegabytesAbbrev", resourceCulture);
            }
        }
        
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        public static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        public static string MF_AdvancedOptions {
            get {
                return ResourceManager.GetString("MF_AdvancedOptions", resourceCulture);
            }
        }
        
        public static string MF_CloseApplication {
            get {
                return ResourceManager.GetString("MF_CloseApplication", resourceCulture);
            }
        }
        
        public static string MF_ConfirmQuittingQuestion {
            get {
                return ResourceManager.GetString("MF_ConfirmQuittingQuestion", resourceCulture);
            }
        }
        
        public static string MF_Error {
            get {
                return ResourceManager.GetString("MF_Error", resourceCulture);
            }
        }
        
        public static string MF_IBardMessages {
            get {
                return ResourceManager.GetString("MF_IBardMessages", resourceCulture);
            }
        }
        
        public static string MF_LogOffText {
            get {
                return ResourceManager.GetString("MF_LogOffText", resourceCulture);
            }
        }
        
        public static string MF_LogOnText {
            get {
                return ResourceManager.GetString("MF_LogOnText", resourceCulture);
            }
        }
        
        public static string MF_NoConnection {
            get {
                return ResourceManager.GetString("MF_NoConnection", resourceCulture);
            }
        }
        
        public static string MF_Progress {
            get {
                return ResourceManager.GetString("MF_Progress", resourceCulture);
            }
        }
        
        public static string MF_Show {
            get {
                return ResourceManager.GetString("MF_Show", resourceCulture);
            }
        }
        
        public static string MF_TransferInProgressQuestion {
            get {
                return ResourceManager.GetString("MF_TransferInProgressQuestion", resourceCulture);
            }
        }
        
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        public static string MissingArsRegulations {
            get {
                return ResourceManager.GetString("MissingArsRegulations", resourceCulture);
            }
        }
        
        public static string MonthlyOnSelectedDays {
            get {
                return ResourceManager.GetString("MonthlyOnSelectedDays", resourceCulture);
            }
        }
        
        public static string MonthlyRepeat {
            get {
                return ResourceManager.GetString("MonthlyRepeat", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string MoreFilesRemovalWarning {
            get {
                return ResourceManager.GetString("MoreFilesRemovalWarning", resourceCulture);
            }
        }
        
        public static string MostRecentRunTime {
            get {
                return ResourceManager.GetString("MostRecentRunTime", resourceCulture);
            }
        }
        
        public static string MP_CantMoveBackupedFolderToNotRelatedBackupedFolder {
            get {
                return ResourceManager.GetString("MP_CantMoveBackupedFolderToNotRelatedBackupedFolder", resourceCulture);
            }
        }
        
        public static string MP_CantMoveFilesNotMyFiles {
            get {
                return ResourceManager.GetString("MP_CantMoveFilesNotMyFiles", resourceCulture);
            }
        }
        
        public static string MP_CantMoveFilesOverIntoNotOwnedLocation {
            get {
                return ResourceManager.GetString("MP_CantMoveFilesOverIntoNotOwnedLocation", resourceCulture);
            }
        }
        
        public static string MP_CantMoveNonbackupedFolderToBackuped {
            get {
                return ResourceManager.GetString("MP_CantMoveNonbackupedFolderToBackuped", resourceCulture);
            }
        }
        
        public static string MP_CantMoveTransferedElement {
            get {
                return ResourceManager.GetString("MP_CantMoveTransferedElement", resourceCulture);
            }
        }
        
        public static string MP_CantOverwriteNotYoursFiles {
            get {
                return ResourceManager.GetString("MP_CantOverwriteNotYoursFiles", resourceCulture);
            }
        }
        
        public static string MP_Error_TryRewriteBackupedChildOfNonbackupedElement {
            get {
                return ResourceManager.GetString("MP_Error_TryRewriteBackupedChildOfNonbackupedElement", resourceCulture);
            }
        }
        
        public static string MSG_ApplicationAlreadyRunning {
            get {
                return ResourceManager.GetString("MSG_ApplicationAlreadyRunning", resourceCulture);
            }
        }
        
        public static string MSG_ConnectionFailed {
            get {
                return ResourceManager.GetString("MSG_ConnectionFailed", resourceCulture);
            }
        }
        
        public static string MSSQLServers {
            get {
                return ResourceManager.GetString("MSSQLServers", resourceCulture);
            }
        }
        
        public static string MyComputer {
            get {
                return ResourceManager.GetString("MyComputer", resourceCulture);
            }
        }
        
        public static string MyData {
            get {
                return ResourceManager.GetString("MyData", resourceCulture);
            }
        }
        
        public static string MyDataWorkspaceHeader {
            get {
                return ResourceManager.GetString("MyDataWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string MyDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("MyDataWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameAndSurname {
            get {
                return ResourceManager.GetString("NameAndSurname", resourceCulture);
            }
        }
        
        public static string NetworkBackup {
            get {
                return ResourceManager.GetString("NetworkBackup", resourceCulture);
            }
        }
        
        public static string NetworkBackupHasDedicatedWizard {
            get {
                return ResourceManager.GetString("NetworkBackupHasDedicatedWizard", resourceCulture);
            }
        }
        
        public static string NetworkLocationBackupTooltip {
            get {
                return ResourceManager.GetString("NetworkLocationBackupTooltip", resourceCulture);
            }
        }
        
        public static string NewDatabaseName {
            get {
                return ResourceManager.GetString("NewDatabaseName", resourceCulture);
            }
        }
        
        public static string NewerVersionAvailableMessage {
            get {
                return ResourceManager.GetString("NewerVersionAvailableMessage", resourceCulture);
            }
        }
        
        public static string NewestVersion {
            get {
                return ResourceManager.GetString("NewestVersion", resourceCulture);
            }
        }
        
        public static string NewVersionNeedInstallInfo {
            get {
                return ResourceManager.GetString("NewVersionNeedInstallInfo", resourceCulture);
            }
        }
        
        public static string NextBackupRunTime {
            get {
                return ResourceManager.GetString("NextBackupRunTime", resourceCulture);
            }
        }
        
        public static string NFSM_StartMessage {
            get {
                return ResourceManager.GetString("NFSM_StartMessage", resourceCulture);
            }
        }
        
        public static string NFSM_SynchImportQuestion {
            get {
                return ResourceManager.GetString("NFSM_SynchImportQuestion", resourceCulture);
            }
        }
        
        public static string NI_LoggingInProgress {
            get {
                return ResourceManager.GetString("NI_LoggingInProgress", resourceCulture);
            }
        }
        
        public static string NIP {
            get {
                return ResourceManager.GetString("NIP", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoBackupFilesSelected {
            get {
                return ResourceManager.GetString("NoBackupFilesSelected", resourceCulture);
            }
        }
        
        public static string NoConnection {
            get {
                return ResourceManager.GetString("NoConnection", resourceCulture);
            }
        }
        
        public static string NoCurrentTransfers {
            get {
                return ResourceManager.GetString("NoCurrentTransfers", resourceCulture);
            }
        }
        
        public static string NoDayOfTheMonthSelectedInTrigger {
            get {
                return ResourceManager.GetString("NoDayOfTheMonthSelectedInTrigger", resourceCulture);
            }
        }
        
        public static string NoDayOfTheWeekSelectedInTrigger {
            get {
                return ResourceManager.GetString("NoDayOfTheWeekSelectedInTrigger", resourceCulture);
            }
        }
        
        public static string NoDestinationFolderSelected {
            get {
                return ResourceManager.GetString("NoDestinationFolderSelected", resourceCulture);
            }
        }
        
        public static string NoDownloads {
            get {
                return ResourceManager.GetString("NoDownloads", resourceCulture);
            }
        }
        
        public static string NoFilter {
            get {
                return ResourceManager.GetString("NoFilter", resourceCulture);
            }
        }
        
        public static string NoPreviousVersions {
            get {
                return ResourceManager.GetString("NoPreviousVersions", resourceCulture);
            }
        }
        
        public static string NoPrivilagesToOpenFileInfo {
            get {
                return ResourceManager.GetString("NoPrivilagesToOpenFileInfo", resourceCulture);
            }
        }
        
        public static string NotAcceptablePath {
            get {
                return ResourceManager.GetString("NotAcceptablePath", resourceCulture);
            }
        }
        
        public static string NoTasksDefined {
            get {
                return ResourceManager.GetString("NoTasksDefined", resourceCulture);
            }
        }
        
        public static string NotCompressed {
            get {
                return ResourceManager.GetString("NotCompressed", resourceCulture);
            }
        }
        
        public static string NotCorrectLoginData {
            get {
                return ResourceManager.GetString("NotCorrectLoginData", resourceCulture);
            }
        }
        
        public static string NotCorrectMSISDN {
            get {
                return ResourceManager.GetString("NotCorrectMSISDN", resourceCulture);
            }
        }
        
        public static string NotEmptyFolderRemovalConfirm {
            get {
                return ResourceManager.GetString("NotEmptyFolderRemovalConfirm", resourceCulture);
            }
        }
        
        public static string NotificationBackupEmailHeader {
            get {
                return ResourceManager.GetString("NotificationBackupEmailHeader", resourceCulture);
            }
        }
        
        public static string NotificationBackupFinishedDelayed1Label {
            get {
                return ResourceManager.GetString("NotificationBackupFinishedDelayed1Label", resourceCulture);
            }
        }
        
        public static string NotificationBackupFinishedDelayed2Label {
            get {
                return ResourceManager.GetString("NotificationBackupFinishedDelayed2Label", resourceCulture);
            }
        }
        
        public static string NotificationBackupFinishedErrorLabel {
            get {
                return ResourceManager.GetString("NotificationBackupFinishedErrorLabel", resourceCulture);
            }
        }
        
        public static string NotificationBackupFinishedOkLabel {
            get {
                return ResourceManager.GetString("NotificationBackupFinishedOkLabel", resourceCulture);
            }
        }
        
        public static string NotificationBackupFinishedWarningLabel {
            get {
                return ResourceManager.GetString("NotificationBackupFinishedWarningLabel", resourceCulture);
            }
        }
        
        public static string NotificationBackupInformHeader {
            get {
                return ResourceManager.GetString("NotificationBackupInformHeader", resourceCulture);
            }
        }
        
        public static string NotificationBackupSmsHeader {
            get {
                return ResourceManager.GetString("NotificationBackupSmsHeader", resourceCulture);
            }
        }
        
        public static string NotificationBackupStartDelayedLabel {
            get {
                return ResourceManager.GetString("NotificationBackupStartDelayedLabel", resourceCulture);
            }
        }
        
        public static string NotificationBackupStartLabel {
            get {
                return ResourceManager.GetString("NotificationBackupStartLabel", resourceCulture);
            }
        }
        
        public static string NotificationBackupTitle {
            get {
                return ResourceManager.GetString("NotificationBackupTitle", resourceCulture);
            }
        }
        
        public static string Notifications {
            get {
                return ResourceManager.GetString("Notifications", resourceCulture);
            }
        }
        
        public static string NotificationsHeaderTooltip {
            get {
                return ResourceManager.GetString("NotificationsHeaderTooltip", resourceCulture);
            }
        }
        
        public static string NotifyPartnerOption {
            get {
                return ResourceManager.GetString("NotifyPartnerOption", resourceCulture);
            }
        }
        
        public static string NotifyPartnerSubHeader {
            get {
                return ResourceManager.GetString("NotifyPartnerSubHeader", resourceCulture);
            }
        }
        
        public static string NotifyPartnerTooltip {
            get {
                return ResourceManager.GetString("NotifyPartnerTooltip", resourceCulture);
            }
        }
        
        public static string NoTimeLimitAccount {
            get {
                return ResourceManager.GetString("NoTimeLimitAccount", resourceCulture);
            }
        }
        
        public static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }
        
        public static string NoUploads {
            get {
                return ResourceManager.GetString("NoUploads", resourceCulture);
            }
        }
        
        public static string OBCKP_AddAllDatabases {
            get {
                return ResourceManager.GetString("OBCKP_AddAllDatabases", resourceCulture);
            }
        }
        
        public static string OBCKP_AddDatabaseNameButton {
            get {
                return ResourceManager.GetString("OBCKP_AddDatabaseNameButton", resourceCulture);
            }
        }
        
        public static string OBCKP_AddDatabaseNameLabel {
            get {
                return ResourceManager.GetString("OBCKP_AddDatabaseNameLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_AddSelectedDatabase {
            get {
                return ResourceManager.GetString("OBCKP_AddSelectedDatabase", resourceCulture);
            }
        }
        
        public static string OBCKP_AdvancedTabName {
            get {
                return ResourceManager.GetString("OBCKP_AdvancedTabName", resourceCulture);
            }
        }
        
        public static string OBCKP_AuthenticationGroupBoxLabel {
            get {
                return ResourceManager.GetString("OBCKP_AuthenticationGroupBoxLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_AvailableDatabases {
            get {
                return ResourceManager.GetString("OBCKP_AvailableDatabases", resourceCulture);
            }
        }
        
        public static string OBCKP_BackupDifferential {
            get {
                return ResourceManager.GetString("OBCKP_BackupDifferential", resourceCulture);
            }
        }
        
        public static string OBCKP_BackupFull {
            get {
                return ResourceManager.GetString("OBCKP_BackupFull", resourceCulture);
            }
        }
        
        public static string OBCKP_BackupTypeGroupBoxLabel {
            get {
                return ResourceManager.GetString("OBCKP_BackupTypeGroupBoxLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_Comment {
            get {
                return ResourceManager.GetString("OBCKP_Comment", resourceCulture);
            }
        }
        
        public static string OBCKP_ConnectionViewTabLabel {
            get {
                return ResourceManager.GetString("OBCKP_ConnectionViewTabLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_CopyLimit {
            get {
                return ResourceManager.GetString("OBCKP_CopyLimit", resourceCulture);
            }
        }
        
        public static string OBCKP_CopyLimitErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_CopyLimitErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_DatabaseNameLabel {
            get {
                return ResourceManager.GetString("OBCKP_DatabaseNameLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_DatabasesSelectionViewTabLabel {
            get {
                return ResourceManager.GetString("OBCKP_DatabasesSelectionViewTabLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_IBardPathErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_IBardPathErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_LagDaysLabel {
            get {
                return ResourceManager.GetString("OBCKP_LagDaysLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_LagErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_LagErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_LagHoursLabel {
            get {
                return ResourceManager.GetString("OBCKP_LagHoursLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_LagLabel {
            get {
                return ResourceManager.GetString("OBCKP_LagLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_LagMinutesLabel {
            get {
                return ResourceManager.GetString("OBCKP_LagMinutesLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_LocalPathErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_LocalPathErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_PathsGroupBoxLabel {
            get {
                return ResourceManager.GetString("OBCKP_PathsGroupBoxLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_PropertiesTabName {
            get {
                return ResourceManager.GetString("OBCKP_PropertiesTabName", resourceCulture);
            }
        }
        
        public static string OBCKP_RemoveAllDatabases {
            get {
                return ResourceManager.GetString("OBCKP_RemoveAllDatabases", resourceCulture);
            }
        }
        
        public static string OBCKP_RemoveSelectedDatabase {
            get {
                return ResourceManager.GetString("OBCKP_RemoveSelectedDatabase", resourceCulture);
            }
        }
        
        public static string OBCKP_ScheduleViewTabLabel {
            get {
                return ResourceManager.GetString("OBCKP_ScheduleViewTabLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectButton {
            get {
                return ResourceManager.GetString("OBCKP_SelectButton", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectedDatabases {
            get {
                return ResourceManager.GetString("OBCKP_SelectedDatabases", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectedDatabasesErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_SelectedDatabasesErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectIBardPath {
            get {
                return ResourceManager.GetString("OBCKP_SelectIBardPath", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectLocalDatabaseFolderInfo {
            get {
                return ResourceManager.GetString("OBCKP_SelectLocalDatabaseFolderInfo", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectLocalPath {
            get {
                return ResourceManager.GetString("OBCKP_SelectLocalPath", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectLogin {
            get {
                return ResourceManager.GetString("OBCKP_SelectLogin", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectPassword {
            get {
                return ResourceManager.GetString("OBCKP_SelectPassword", resourceCulture);
            }
        }
        
        public static string OBCKP_SelectServer {
            get {
                return ResourceManager.GetString("OBCKP_SelectServer", resourceCulture);
            }
        }
        
        public static string OBCKP_ServerErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_ServerErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_ServerLoginErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_ServerLoginErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_ServerPasswordErrorMessage {
            get {
                return ResourceManager.GetString("OBCKP_ServerPasswordErrorMessage", resourceCulture);
            }
        }
        
        public static string OBCKP_SQLServerLabel {
            get {
                return ResourceManager.GetString("OBCKP_SQLServerLabel", resourceCulture);
            }
        }
        
        public static string OBCKP_Title {
            get {
                return ResourceManager.GetString("OBCKP_Title", resourceCulture);
            }
        }
        
        public static string OBCKP_UserAuthentication {
            get {
                return ResourceManager.GetString("OBCKP_UserAuthentication", resourceCulture);
            }
        }
        
        public static string OBCKP_WindowsAuthentication {
            get {
                return ResourceManager.GetString("OBCKP_WindowsAuthentication", resourceCulture);
            }
        }
        
        public static string OBEIF_InformationLabel {
            get {
                return ResourceManager.GetString("OBEIF_InformationLabel", resourceCulture);
            }
        }
        
        public static string OBEIF_Text {
            get {
                return ResourceManager.GetString("OBEIF_Text", resourceCulture);
            }
        }
        
        public static string OCLF_MigrationProgress {
            get {
                return ResourceManager.GetString("OCLF_MigrationProgress", resourceCulture);
            }
        }
        
        public static string OF_NoToAllButtonText {
            get {
                return ResourceManager.GetString("OF_NoToAllButtonText", resourceCulture);
            }
        }
        
        public static string OF_Question {
            get {
                return ResourceManager.GetString("OF_Question", resourceCulture);
            }
        }
        
        public static string OF_Text {
            get {
                return ResourceManager.GetString("OF_Text", resourceCulture);
            }
        }
        
        public static string OF_YesToAllButtonText {
            get {
                return ResourceManager.GetString("OF_YesToAllButtonText", resourceCulture);
            }
        }
        
        public static string OfDatabases {
            get {
                return ResourceManager.GetString("OfDatabases", resourceCulture);
            }
        }
        
        public static string OfDatabasesBackup {
            get {
                return ResourceManager.GetString("OfDatabasesBackup", resourceCulture);
            }
        }
        
        public static string OfDirectorySynchronization {
            get {
                return ResourceManager.GetString("OfDirectorySynchronization", resourceCulture);
            }
        }
        
        public static string OfFiles {
            get {
                return ResourceManager.GetString("OfFiles", resourceCulture);
            }
        }
        
        public static string OfFilesBackup {
            get {
                return ResourceManager.GetString("OfFilesBackup", resourceCulture);
            }
        }
        
        public static string OfSmb {
            get {
                return ResourceManager.GetString("OfSmb", resourceCulture);
            }
        }
        
        public static string OfWindowsNetwork {
            get {
                return ResourceManager.GetString("OfWindowsNetwork", resourceCulture);
            }
        }
        
        public static string OfWindowsNetworkBackup {
            get {
                return ResourceManager.GetString("OfWindowsNetworkBackup", resourceCulture);
            }
        }
        
        public static string OldCompanyName {
            get {
                return ResourceManager.GetString("OldCompanyName", resourceCulture);
            }
        }
        
        public static string ONAE_OperationNotAllowedException {
            get {
                return ResourceManager.GetString("ONAE_OperationNotAllowedException", resourceCulture);
            }
        }
        
        public static string ONAE_OperationNotAllowedException1 {
            get {
                return ResourceManager.GetString("ONAE_OperationNotAllowedException1", resourceCulture);
            }
        }
        
        public static string OnIdle {
            get {
                return ResourceManager.GetString("OnIdle", resourceCulture);
            }
        }
        
        public static string Only {
            get {
                return ResourceManager.GetString("Only", resourceCulture);
            }
        }
        
        public static string OpenFilesLocalization {
            get {
                return ResourceManager.GetString("OpenFilesLocalization", resourceCulture);
            }
        }
        
        public static string OperationFailedCriticalExceptionMessage {
            get {
                return ResourceManager.GetString("OperationFailedCriticalExceptionMessage", resourceCulture);
            }
        }
        
        public static string OperationFailedExceptionBecauseOfConnectionLostMessage {
            get {
                return ResourceManager.GetString("OperationFailedExceptionBecauseOfConnectionLostMessage", resourceCulture);
            }
        }
        
        public static string OperationFailedExceptionMessage {
            get {
                return ResourceManager.GetString("OperationFailedExceptionMessage", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OrIn {
            get {
                return ResourceManager.GetString("OrIn", resourceCulture);
            }
        }
        
        public static string OtherOptions {
            get {
                return ResourceManager.GetString("OtherOptions", resourceCulture);
            }
        }
        
        public static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        public static string OverwriteDatabaseIfExists {
            get {
                return ResourceManager.GetString("OverwriteDatabaseIfExists", resourceCulture);
            }
        }
        
        public static string OverwriteVersionedFileWithDifferentEncryptionMessage {
            get {
                return ResourceManager.GetString("OverwriteVersionedFileWithDifferentEncryptionMessage", resourceCulture);
            }
        }
        
        public static string Owner {
            get {
                return ResourceManager.GetString("Owner", resourceCulture);
            }
        }
        
        public static string PartnerInvitationType {
            get {
                return ResourceManager.GetString("PartnerInvitationType", resourceCulture);
            }
        }
        
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        public static string PathToFile {
            get {
                return ResourceManager.GetString("PathToFile", resourceCulture);
            }
        }
        
        public static string PCL_Exception {
            get {
                return ResourceManager.GetString("PCL_Exception", resourceCulture);
            }
        }
        
        public static string Permissions {
            get {
                return ResourceManager.GetString("Permissions", resourceCulture);
            }
        }
        
        public static string PermissionsCheckRead {
            get {
                return ResourceManager.GetString("PermissionsCheckRead", resourceCulture);
            }
        }
        
        public static string PermissionsCheckWrite {
            get {
                return ResourceManager.GetString("PermissionsCheckWrite", resourceCulture);
            }
        }
        
        public static string PermissionsNone {
            get {
                return ResourceManager.GetString("PermissionsNone", resourceCulture);
            }
        }
        
        public static string PermissionsRead {
            get {
                return ResourceManager.GetString("PermissionsRead", resourceCulture);
            }
        }
        
        public static string PermissionsReadWrite {
            get {
                return ResourceManager.GetString("PermissionsReadWrite", resourceCulture);
            }
        }
        
        public static string PersonalData {
            get {
                return ResourceManager.GetString("PersonalData", resourceCulture);
            }
        }
        
        public static string PetabytesAbbrev {
            get {
                return ResourceManager.GetString("PetabytesAbbrev", resourceCulture);
            }
        }
        
        public static string PGF_AdvancedButton {
            get {
                return ResourceManager.GetString("PGF_AdvancedButton", resourceCulture);
            }
        }
        
        public static string PGF_DownloadingPaused {
            get {
                return ResourceManager.GetString("PGF_DownloadingPaused", resourceCulture);
            }
        }
        
        public static string PGF_DownloadingText {
            get {
                return ResourceManager.GetString("PGF_DownloadingText", resourceCulture);
            }
        }
        
        public static string PGF_File {
            get {
                return ResourceManager.GetString("PGF_File", resourceCulture);
            }
        }
        
        public static string PGF_Finished {
            get {
                return ResourceManager.GetString("PGF_Finished", resourceCulture);
            }
        }
        
        public static string PGF_PauseButton {
            get {
                return ResourceManager.GetString("PGF_PauseButton", resourceCulture);
            }
        }
        
        public static string PGF_QuickDownloadText {
            get {
                return ResourceManager.GetString("PGF_QuickDownloadText", resourceCulture);
            }
        }
        
        public static string PGF_ResumeButton {
            get {
                return ResourceManager.GetString("PGF_ResumeButton", resourceCulture);
            }
        }
        
        public static string PGF_TransfersFinished {
            get {
                return ResourceManager.GetString("PGF_TransfersFinished", resourceCulture);
            }
        }
        
        public static string PGF_UploadingPaused {
            get {
                return ResourceManager.GetString("PGF_UploadingPaused", resourceCulture);
            }
        }
        
        public static string PGF_UploadingText {
            get {
                return ResourceManager.GetString("PGF_UploadingText", resourceCulture);
            }
        }
        
        public static string PGF_VersionLabel {
            get {
                return ResourceManager.GetString("PGF_VersionLabel", resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PrivateInvitationType {
            get {
                return ResourceManager.GetString("PrivateInvitationType", resourceCulture);
            }
        }
        
        public static string ProblemDescription {
            get {
                return ResourceManager.GetString("ProblemDescription", resourceCulture);
            }
        }
        
        public static string ProfilesMigrationProblem {
            get {
                return ResourceManager.GetString("ProfilesMigrationProblem", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string Proxy {
            get {
                return ResourceManager.GetString("Proxy", resourceCulture);
            }
        }
        
        public static string PROXY_Authenticate {
            get {
                return ResourceManager.GetString("PROXY_Authenticate", resourceCulture);
            }
        }
        
        public static string PROXY_AuthFailure {
            get {
                return ResourceManager.GetString("PROXY_AuthFailure", resourceCulture);
            }
        }
        
        public static string PROXY_ConnectionError {
            get {
                return ResourceManager.GetString("PROXY_ConnectionError", resourceCulture);
            }
        }
        
        public static string PROXY_Exception {
            get {
                return ResourceManager.GetString("PROXY_Exception", resourceCulture);
            }
        }
        
        public static string PROXY_GroupSettingsComment {
            get {
                return ResourceManager.GetString("PROXY_GroupSettingsComment", resourceCulture);
            }
        }
        
        public static string PROXY_NoProxy {
            get {
                return ResourceManager.GetString("PROXY_NoProxy", resourceCulture);
            }
        }
        
        public static string PROXY_Settings {
            get {
                return ResourceManager.GetString("PROXY_Settings", resourceCulture);
            }
        }
        
        public static string ProxyChangeWarning {
            get {
                return ResourceManager.GetString("ProxyChangeWarning", resourceCulture);
            }
        }
        
        public static string ProxyGlobalWarning {
            get {
                return ResourceManager.GetString("ProxyGlobalWarning", resourceCulture);
            }
        }
        
        public static string ProxyPortIsInvalid {
            get {
                return ResourceManager.GetString("ProxyPortIsInvalid", resourceCulture);
            }
        }
        
        public static string ProxyTypeLabel {
            get {
                return ResourceManager.GetString("ProxyTypeLabel", resourceCulture);
            }
        }
        
        public static string PS_PipeServerName {
            get {
                return ResourceManager.GetString("PS_PipeServerName", resourceCulture);
            }
        }
        
        public static string PS_PipeServerName1 {
            get {
                return ResourceManager.GetString("PS_PipeServerName1", resourceCulture);
            }
        }
        
        public static string PS_PipeServerStarted {
            get {
                return ResourceManager.GetString("PS_PipeServerStarted", resourceCulture);
            }
        }
        
        public static string PS_PipeServerStarted1 {
            get {
                return ResourceManager.GetString("PS_PipeServerStarted1", resourceCulture);
            }
        }
        
        public static string PS_PipeServerStopped {
            get {
                return ResourceManager.GetString("PS_PipeServerStopped", resourceCulture);
            }
        }
        
        public static string PS_PipeServerStopped1 {
            get {
                return ResourceManager.GetString("PS_PipeServerStopped1", resourceCulture);
            }
        }
        
        public static string PSF_CurrentPasswordIncorrect {
            get {
                return ResourceManager.GetString("PSF_CurrentPasswordIncorrect", resourceCulture);
            }
        }
        
        public static string PSF_CurrentPasswordLabel {
            get {
                return ResourceManager.GetString("PSF_CurrentPasswordLabel", resourceCulture);
            }
        }
        
        public static string PSF_IncorrectPasswordFormat {
            get {
                return ResourceManager.GetString("PSF_IncorrectPasswordFormat", resourceCulture);
            }
        }
        
        public static string PSF_NewPasswordLabel {
            get {
                return ResourceManager.GetString("PSF_NewPasswordLabel", resourceCulture);
            }
        }
        
        public static string PSF_PasswordChangedSuccessufully {
            get {
                return ResourceManager.GetString("PSF_PasswordChangedSuccessufully", resourceCulture);
            }
        }
        
        public static string PSF_PasswordsDoNotMatch {
            get {
                return ResourceManager.GetString("PSF_PasswordsDoNotMatch", resourceCulture);
            }
        }
        
        public static string PSF_RepeatNewPassword {
            get {
                return ResourceManager.GetString("PSF_RepeatNewPassword", resourceCulture);
            }
        }
        
        public static string PSF_RepeatNewPasswordLabel {
            get {
                return ResourceManager.GetString("PSF_RepeatNewPasswordLabel", resourceCulture);
            }
        }
        
        public static string PSF_Text {
            get {
                return ResourceManager.GetString("PSF_Text", resourceCulture);
            }
        }
        
        public static string PSF_Title {
            get {
                return ResourceManager.GetString("PSF_Title", resourceCulture);
            }
        }
        
        public static string PTC_LogonFailed {
            get {
                return ResourceManager.GetString("PTC_LogonFailed", resourceCulture);
            }
        }
        
        public static string PTC_LogonFailedFormatHint {
            get {
                return ResourceManager.GetString("PTC_LogonFailedFormatHint", resourceCulture);
            }
        }
        
        public static string PW_Synchronized {
            get {
                return ResourceManager.GetString("PW_Synchronized", resourceCulture);
            }
        }
        
        public static string PW_SyncOFF {
            get {
                return ResourceManager.GetString("PW_SyncOFF", resourceCulture);
            }
        }
        
        public static string PW_SyncON {
            get {
                return ResourceManager.GetString("PW_SyncON", resourceCulture);
            }
        }
        
        public static string Q_ShareSynchronizedForWrite {
            get {
                return ResourceManager.GetString("Q_ShareSynchronizedForWrite", resourceCulture);
            }
        }
        
        public static string QEF_Message {
            get {
                return ResourceManager.GetString("QEF_Message", resourceCulture);
            }
        }
        
        public static string QEF_Text {
            get {
                return ResourceManager.GetString("QEF_Text", resourceCulture);
            }
        }
        
        public static string QPFD_Retry {
            get {
                return ResourceManager.GetString("QPFD_Retry", resourceCulture);
            }
        }
        
        public static string QPFD_Transfer {
            get {
                return ResourceManager.GetString("QPFD_Transfer", resourceCulture);
            }
        }
        
        public static string RAE_AuthenticationException {
            get {
                return ResourceManager.GetString("RAE_AuthenticationException", resourceCulture);
            }
        }
        
        public static string RAE_AuthenticationException1 {
            get {
                return ResourceManager.GetString("RAE_AuthenticationException1", resourceCulture);
            }
        }
        
        public static string RAE_AuthorizationException {
            get {
                return ResourceManager.GetString("RAE_AuthorizationException", resourceCulture);
            }
        }
        
        public static string RAE_AuthorizationException1 {
            get {
                return ResourceManager.GetString("RAE_AuthorizationException1", resourceCulture);
            }
        }
        
        public static string RangeFrom1To1000ExceededError {
            get {
                return ResourceManager.GetString("RangeFrom1To1000ExceededError", resourceCulture);
            }
        }
        
        public static string RangeFrom1To100ExceededError {
            get {
                return ResourceManager.GetString("RangeFrom1To100ExceededError", resourceCulture);
            }
        }
        
        public static string RCSSE_ConcurrentSharingAndSynchronizationException {
            get {
                return ResourceManager.GetString("RCSSE_ConcurrentSharingAndSynchronizationException", resourceCulture);
            }
        }
        
        public static string RCSSE_ConcurrentSharingAndSynchronizationException1 {
            get {
                return ResourceManager.GetString("RCSSE_ConcurrentSharingAndSynchronizationException1", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string RecentVersionUpdateInProgress {
            get {
                return ResourceManager.GetString("RecentVersionUpdateInProgress", resourceCulture);
            }
        }
        
        public static string Recommend {
            get {
                return ResourceManager.GetString("Recommend", resourceCulture);
            }
        }
        
        public static string RecommendViaFaceBook {
            get {
                return ResourceManager.GetString("RecommendViaFaceBook", resourceCulture);
            }
        }
        
        public static string RecoveryDatabaseSettings {
            get {
                return ResourceManager.GetString("RecoveryDatabaseSettings", resourceCulture);
            }
        }
        
        public static string RecoverySucesfullyCompleted {
            get {
                return ResourceManager.GetString("RecoverySucesfullyCompleted", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshSheduleAndFilter {
            get {
                return ResourceManager.GetString("RefreshSheduleAndFilter", resourceCulture);
            }
        }
        
        public static string RegisterWindowTitle {
            get {
                return ResourceManager.GetString("RegisterWindowTitle", resourceCulture);
            }
        }
        
        public static string RegistrationFailedMessage {
            get {
                return ResourceManager.GetString("RegistrationFailedMessage", resourceCulture);
            }
        }
        
        public static string RelayCommandFailedInformation {
            get {
                return ResourceManager.GetString("RelayCommandFailedInformation", resourceCulture);
            }
        }
        
        public static string RemarksHeader {
            get {
                return ResourceManager.GetString("RemarksHeader", resourceCulture);
            }
        }
        
        public static string RemarksMessage {
            get {
                return ResourceManager.GetString("RemarksMessage", resourceCulture);
            }
        }
        
        public static string RememberFilePath {
            get {
                return ResourceManager.GetString("RememberFilePath", resourceCulture);
            }
        }
        
        public static string RemoteLocalization {
            get {
                return ResourceManager.GetString("RemoteLocalization", resourceCulture);
            }
        }
        
        public static string RemoteLogout {
            get {
                return ResourceManager.GetString("RemoteLogout", resourceCulture);
            }
        }
        
        public static string RemoteProperties {
            get {
                return ResourceManager.GetString("RemoteProperties", resourceCulture);
            }
        }
        
        public static string RemotingErrorInfo {
            get {
                return ResourceManager.GetString("RemotingErrorInfo", resourceCulture);
            }
        }
        
        public static string RemoveAfterSuccess {
            get {
                return ResourceManager.GetString("RemoveAfterSuccess", resourceCulture);
            }
        }
        
        public static string RemoveAll {
            get {
                return ResourceManager.GetString("RemoveAll", resourceCulture);
            }
        }
        
        public static string RemoveFiles {
            get {
                return ResourceManager.GetString("RemoveFiles", resourceCulture);
            }
        }
        
        public static string RemoveFilter {
            get {
                return ResourceManager.GetString("RemoveFilter", resourceCulture);
            }
        }
        
        public static string RemoveSchedule {
            get {
                return ResourceManager.GetString("RemoveSchedule", resourceCulture);
            }
        }
        
        public static string RemoveTask {
            get {
                return ResourceManager.GetString("RemoveTask", resourceCulture);
            }
        }
        
        public static string RemoveTrigger {
            get {
                return ResourceManager.GetString("RemoveTrigger", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string RenameFailed {
            get {
                return ResourceManager.GetString("RenameFailed", resourceCulture);
            }
        }
        
        public static string RepeatDuring {
            get {
                return ResourceManager.GetString("RepeatDuring", resourceCulture);
            }
        }
        
        public static string RepeatEvery {
            get {
                return ResourceManager.GetString("RepeatEvery", resourceCulture);
            }
        }
        
        public static string ReportMessageHint {
            get {
                return ResourceManager.GetString("ReportMessageHint", resourceCulture);
            }
        }
        
        public static string ReportSendingProblem1 {
            get {
                return ResourceManager.GetString("ReportSendingProblem1", resourceCulture);
            }
        }
        
        public static string ReportSendingProblem2 {
            get {
                return ResourceManager.GetString("ReportSendingProblem2", resourceCulture);
            }
        }
        
        public static string ReportSendingProblem3 {
            get {
                return ResourceManager.GetString("ReportSendingProblem3", resourceCulture);
            }
        }
        
        public static string ReportSendingPrompt {
            get {
                return ResourceManager.GetString("ReportSendingPrompt", resourceCulture);
            }
        }
        
        public static string Resource_ {
            get {
                return ResourceManager.GetString("Resource", resourceCulture);
            }
        }
        
        public static string RestartAppNow {
            get {
                return ResourceManager.GetString("RestartAppNow", resourceCulture);
            }
        }
        
        public static string RestartNeeded {
            get {
                return ResourceManager.GetString("RestartNeeded", resourceCulture);
            }
        }
        
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        public static string Restore1 {
            get {
                return ResourceManager.GetString("Restore1", resourceCulture);
            }
        }
        
        public static string RestoreFromIBard {
            get {
                return ResourceManager.GetString("RestoreFromIBard", resourceCulture);
            }
        }
        
        public static string RestoreFromLocalFiles {
            get {
                return ResourceManager.GetString("RestoreFromLocalFiles", resourceCulture);
            }
        }
        
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        public static string RHF_UnknownId {
            get {
                return ResourceManager.GetString("RHF_UnknownId", resourceCulture);
            }
        }
        
        public static string RHF_UnknownId1 {
            get {
                return ResourceManager.GetString("RHF_UnknownId1", resourceCulture);
            }
        }
        
        public static string RSPIVRE_NonnegativeValueExpected {
            get {
                return ResourceManager.GetString("RSPIVRE_NonnegativeValueExpected", resourceCulture);
            }
        }
        
        public static string RSPIVRE_NonnegativeValueExpected1 {
            get {
                return ResourceManager.GetString("RSPIVRE_NonnegativeValueExpected1", resourceCulture);
            }
        }
        
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived {
            get {
                return ResourceManager.GetString("RSPIVRE_RSyncProtocolInvalidValueReceived", resourceCulture);
            }
        }
        
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived1 {
            get {
                return ResourceManager.GetString("RSPIVRE_RSyncProtocolInvalidValueReceived1", resourceCulture);
            }
        }
        
        public static string RSSIE_RSyncServerInternalError {
            get {
                return ResourceManager.GetString("RSSIE_RSyncServerInternalError", resourceCulture);
            }
        }
        
        public static string RSSIE_RSyncServerInternalError1 {
            get {
                return ResourceManager.GetString("RSSIE_RSyncServerInternalError1", resourceCulture);
            }
        }
        
        public static string SAF_Add {
            get {
                return ResourceManager.GetString("SAF_Add", resourceCulture);
            }
        }
        
        public static string SAF_AddFolder {
            get {
                return ResourceManager.GetString("SAF_AddFolder", resourceCulture);
            }
        }
        
        public static string SAF_AddToFolderText {
            get {
                return ResourceManager.GetString("SAF_AddToFolderText", resourceCulture);
            }
        }
        
        public static string SAF_ChooseButton {
            get {
                return ResourceManager.GetString("SAF_ChooseButton", resourceCulture);
            }
        }
        
        public static string SAF_ChooseNode {
            get {
                return ResourceManager.GetString("SAF_ChooseNode", resourceCulture);
            }
        }
        
        public static string SAF_ImportKeyToEncrypt {
            get {
                return ResourceManager.GetString("SAF_ImportKeyToEncrypt", resourceCulture);
            }
        }
        
        public static string SAF_InvalidFolderName {
            get {
                return ResourceManager.GetString("SAF_InvalidFolderName", resourceCulture);
            }
        }
        
        public static string SAF_MoveToFolderText {
            get {
                return ResourceManager.GetString("SAF_MoveToFolderText", resourceCulture);
            }
        }
        
        public static string SAF_NewFolderName {
            get {
                return ResourceManager.GetString("SAF_NewFolderName", resourceCulture);
            }
        }
        
        public static string SAF_PathTooLong {
            get {
                return ResourceManager.GetString("SAF_PathTooLong", resourceCulture);
            }
        }
        
        public static string SAF_RestoreSyncToFolderText {
            get {
                return ResourceManager.GetString("SAF_RestoreSyncToFolderText", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SavePassword {
            get {
                return ResourceManager.GetString("SavePassword", resourceCulture);
            }
        }
        
        public static string SavingInProgress {
            get {
                return ResourceManager.GetString("SavingInProgress", resourceCulture);
            }
        }
        
        public static string Schedule {
            get {
                return ResourceManager.GetString("Schedule", resourceCulture);
            }
        }
        
        public static string ScheduleNameAlreadyExists {
            get {
                return ResourceManager.GetString("ScheduleNameAlreadyExists", resourceCulture);
            }
        }
        
        public static string ScheduleNameCannotBeNull {
            get {
                return ResourceManager.GetString("ScheduleNameCannotBeNull", resourceCulture);
            }
        }
        
        public static string ScheduleNameLenghtLimitExceededError {
            get {
                return ResourceManager.GetString("ScheduleNameLenghtLimitExceededError", resourceCulture);
            }
        }
        
        public static string ScheduleNotFound {
            get {
                return ResourceManager.GetString("ScheduleNotFound", resourceCulture);
            }
        }
        
        public static string Scheduler_alert {
            get {
                return ResourceManager.GetString("Scheduler_alert", resourceCulture);
            }
        }
        
        public static string SchedulesWorkspaceHeader {
            get {
                return ResourceManager.GetString("SchedulesWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string SchedulesWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("SchedulesWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string SCM_NotEnoughDiskSpaceToCreateSnapshot {
            get {
                return ResourceManager.GetString("SCM_NotEnoughDiskSpaceToCreateSnapshot", resourceCulture);
            }
        }
        
        public static string SCM_ShadowCopyManipulation {
            get {
                return ResourceManager.GetString("SCM_ShadowCopyManipulation", resourceCulture);
            }
        }
        
        public static string SCM_SnapshotDoesntContainFile {
            get {
                return ResourceManager.GetString("SCM_SnapshotDoesntContainFile", resourceCulture);
            }
        }
        
        public static string SCM_UnableToAccessShadowCopy {
            get {
                return ResourceManager.GetString("SCM_UnableToAccessShadowCopy", resourceCulture);
            }
        }
        
        public static string SCM_UnableToCreateWorkingCopy {
            get {
                return ResourceManager.GetString("SCM_UnableToCreateWorkingCopy", resourceCulture);
            }
        }
        
        public static string SCM_UserDecidedNotToDoShadowCopies {
            get {
                return ResourceManager.GetString("SCM_UserDecidedNotToDoShadowCopies", resourceCulture);
            }
        }
        
        public static string SCM_VSSNotRecognized {
            get {
                return ResourceManager.GetString("SCM_VSSNotRecognized", resourceCulture);
            }
        }
        
        public static string SCM_VSSOutOfResource {
            get {
                return ResourceManager.GetString("SCM_VSSOutOfResource", resourceCulture);
            }
        }
        
        public static string SCM_WaitingForResources {
            get {
                return ResourceManager.GetString("SCM_WaitingForResources", resourceCulture);
            }
        }
        
        public static string SCM_WorkingCopyAborted {
            get {
                return ResourceManager.GetString("SCM_WorkingCopyAborted", resourceCulture);
            }
        }
        
        public static string Searching {
            get {
                return ResourceManager.GetString("Searching", resourceCulture);
            }
        }
        
        public static string SearchResult {
            get {
                return ResourceManager.GetString("SearchResult", resourceCulture);
            }
        }
        
        public static string SearchStringTooShort {
            get {
                return ResourceManager.GetString("SearchStringTooShort", resourceCulture);
            }
        }
        
        public static string SelectComputersToLogout {
            get {
                return ResourceManager.GetString("SelectComputersToLogout", resourceCulture);
            }
        }
        
        public static string SelectDirectoryToSynchronize {
            get {
                return ResourceManager.GetString("SelectDirectoryToSynchronize", resourceCulture);
            }
        }
        
        public static string SelectFilesToBackup {
            get {
                return ResourceManager.GetString("SelectFilesToBackup", resourceCulture);
            }
        }
        
        public static string SelectFolder {
            get {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }
        
        public static string SelectTempFolderLocation {
            get {
                return ResourceManager.GetString("SelectTempFolderLocation", resourceCulture);
            }
        }
        
        public static string SelectToStart {
            get {
                return ResourceManager.GetString("SelectToStart", resourceCulture);
            }
        }
        
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        public static string SendInvitationFailedMessage {
            get {
                return ResourceManager.GetString("SendInvitationFailedMessage", resourceCulture);
            }
        }
        
        public static string SendReport {
            get {
                return ResourceManager.GetString("SendReport", resourceCulture);
            }
        }
        
        public static string SER_AdminError {
            get {
                return ResourceManager.GetString("SER_AdminError", resourceCulture);
            }
        }
        
        public static string ServerConnectionFailedInfo {
            get {
                return ResourceManager.GetString("ServerConnectionFailedInfo", resourceCulture);
            }
        }
        
        public static string ServiceInitializationSplashText {
            get {
                return ResourceManager.GetString("ServiceInitializationSplashText", resourceCulture);
            }
        }
        
        public static string ServiceNotStartedTip1 {
            get {
                return ResourceManager.GetString("ServiceNotStartedTip1", resourceCulture);
            }
        }
        
        public static string ServiceNotStartedTip2 {
            get {
                return ResourceManager.GetString("ServiceNotStartedTip2", resourceCulture);
            }
        }
        
        public static string SessionLoggedOutException {
            get {
                return ResourceManager.GetString("SessionLoggedOutException", resourceCulture);
            }
        }
        
        public static string SetLogin {
            get {
                return ResourceManager.GetString("SetLogin", resourceCulture);
            }
        }
        
        public static string SettingsGroupText {
            get {
                return ResourceManager.GetString("SettingsGroupText", resourceCulture);
            }
        }
        
        public static string SettingsNetworkParameters {
            get {
                return ResourceManager.GetString("SettingsNetworkParameters", resourceCulture);
            }
        }
        
        public static string SettingsRunningOption {
            get {
                return ResourceManager.GetString("SettingsRunningOption", resourceCulture);
            }
        }
        
        public static string SettingsSyncHistoryOptions {
            get {
                return ResourceManager.GetString("SettingsSyncHistoryOptions", resourceCulture);
            }
        }
        
        public static string SettingsWorkspaceHeader {
            get {
                return ResourceManager.GetString("SettingsWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string SettingsWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("SettingsWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string SFF_AddButton {
            get {
                return ResourceManager.GetString("SFF_AddButton", resourceCulture);
            }
        }
        
        public static string SFF_CannotShareFileToMyself {
            get {
                return ResourceManager.GetString("SFF_CannotShareFileToMyself", resourceCulture);
            }
        }
        
        public static string SFF_CannotShareSynchornizedFileWithWriteAccessMessage {
            get {
                return ResourceManager.GetString("SFF_CannotShareSynchornizedFileWithWriteAccessMessage", resourceCulture);
            }
        }
        
        public static string SFF_CloseButton {
            get {
                return ResourceManager.GetString("SFF_CloseButton", resourceCulture);
            }
        }
        
        public static string SFF_RemoveAllButton {
            get {
                return ResourceManager.GetString("SFF_RemoveAllButton", resourceCulture);
            }
        }
        
        public static string SFF_RemoveButton {
            get {
                return ResourceManager.GetString("SFF_RemoveButton", resourceCulture);
            }
        }
        
        public static string SFF_Text {
            get {
                return ResourceManager.GetString("SFF_Text", resourceCulture);
            }
        }
        
        public static string SFF_UserAlreadyAddedMessage {
            get {
                return ResourceManager.GetString("SFF_UserAlreadyAddedMessage", resourceCulture);
            }
        }
        
        public static string SFW_ShareIdNotSpecified {
            get {
                return ResourceManager.GetString("SFW_ShareIdNotSpecified", resourceCulture);
            }
        }
        
        public static string SharedByMeDataWorkspaceHeader {
            get {
                return ResourceManager.GetString("SharedByMeDataWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string SharedByMeDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("SharedByMeDataWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string SharedByMeSubMenuTitle {
            get {
                return ResourceManager.GetString("SharedByMeSubMenuTitle", resourceCulture);
            }
        }
        
        public static string SharedInsideTitle {
            get {
                return ResourceManager.GetString("SharedInsideTitle", resourceCulture);
            }
        }
        
        public static string SharedMenuTitle {
            get {
                return ResourceManager.GetString("SharedMenuTitle", resourceCulture);
            }
        }
        
        public static string SharedOutsideCopyLink {
            get {
                return ResourceManager.GetString("SharedOutsideCopyLink", resourceCulture);
            }
        }
        
        public static string SharedOutsideExpirationDate {
            get {
                return ResourceManager.GetString("SharedOutsideExpirationDate", resourceCulture);
            }
        }
        
        public static string SharedOutsideLink {
            get {
                return ResourceManager.GetString("SharedOutsideLink", resourceCulture);
            }
        }
        
        public static string SharedOutsideLinkLabel {
            get {
                return ResourceManager.GetString("SharedOutsideLinkLabel", resourceCulture);
            }
        }
        
        public static string SharedOutsideLinkPassword {
            get {
                return ResourceManager.GetString("SharedOutsideLinkPassword", resourceCulture);
            }
        }
        
        public static string SharedWithMeDataWorkspaceHeader {
            get {
                return ResourceManager.GetString("SharedWithMeDataWorkspaceHeader", resourceCulture);
            }
        }
        
        public static string SharedWithMeDataWorkspaceSubHeader {
            get {
                return ResourceManager.GetString("SharedWithMeDataWorkspaceSubHeader", resourceCulture);
            }
        }
        
        public static string SharedWithMeSubMenuTitle {
            get {
                return ResourceManager.GetString("SharedWithMeSubMenuTitle", resourceCulture);
            }
        }
        
        public static string ShareInsideCommand {
            get {
                return ResourceManager.GetString("ShareInsideCommand", resourceCulture);
            }
        }
        
        public static string ShareInsideEmail {
            get {
                return ResourceManager.GetString("ShareInsideEmail", resourceCulture);
            }
        }
        
        public static string ShareList {
            get {
                return ResourceManager.GetString("ShareList", resourceCulture);
            }
        }
        
        public static string Sharing {
            get {
                return ResourceManager.GetString("Sharing", resourceCulture);
            }
        }
        
        public static string ShowInvitation {
            get {
                return ResourceManager.GetString("ShowInvitation", resourceCulture);
            }
        }
        
        public static string ShowOnMyComputer {
            get {
                return ResourceManager.GetString("ShowOnMyComputer", resourceCulture);
            }
        }
        
        public static string ShowPreviousVersions {
            get {
                return ResourceManager.GetString("ShowPreviousVersions", resourceCulture);
            }
        }
        
        public static string ShowSize {
            get {
                return ResourceManager.GetString("ShowSize", resourceCulture);
            }
        }
        
        public static string SIDTT_ConnectionLost {
            get {
                return ResourceManager.GetString("SIDTT_ConnectionLost", resourceCulture);
            }
        }
        
        public static string SIP_ClientDisconnected {
            get {
                return ResourceManager.GetString("SIP_ClientDisconnected", resourceCulture);
            }
        }
        
        public static string SIP_ClientDisconnected1 {
            get {
                return ResourceManager.GetString("SIP_ClientDisconnected1", resourceCulture);
            }
        }
        
        public static string SIP_RequestProcessingFailed {
            get {
                return ResourceManager.GetString("SIP_RequestProcessingFailed", resourceCulture);
            }
        }
        
        public static string SIP_RequestProcessingFailed1 {
            get {
                return ResourceManager.GetString("SIP_RequestProcessingFailed1", resourceCulture);
            }
        }
        
        public static string SkipDifferentialBackup {
            get {
                return ResourceManager.GetString("SkipDifferentialBackup", resourceCulture);
            }
        }
        
        public static string SMB_AccessDenied {
            get {
                return ResourceManager.GetString("SMB_AccessDenied", resourceCulture);
            }
        }
        
        public static string SMB_AnotherConnectionsConflict {
            get {
                return ResourceManager.GetString("SMB_AnotherConnectionsConflict", resourceCulture);
            }
        }
        
        public static string SMB_Authentication {
            get {
                return ResourceManager.GetString("SMB_Authentication", resourceCulture);
            }
        }
        
        public static string SMB_ChooseSmbPath {
            get {
                return ResourceManager.GetString("SMB_ChooseSmbPath", resourceCulture);
            }
        }
        
        public static string SMB_ConnectionOK {
            get {
                return ResourceManager.GetString("SMB_ConnectionOK", resourceCulture);
            }
        }
        
        public static string SMB_ConnectionProblem {
            get {
                return ResourceManager.GetString("SMB_ConnectionProblem", resourceCulture);
            }
        }
        
        public static string SMB_ConnectionTestFailed {
            get {
                return ResourceManager.GetString("SMB_ConnectionTestFailed", resourceCulture);
            }
        }
        
        public static string SMB_ConnectionTesting {
            get {
                return ResourceManager.GetString("SMB_ConnectionTesting", resourceCulture);
            }
        }
        
        public static string SMB_Credentials {
            get {
                return ResourceManager.GetString("SMB_Credentials", resourceCulture);
            }
        }
        
        public static string SMB_ImpersonationError {
            get {
                return ResourceManager.GetString("SMB_ImpersonationError", resourceCulture);
            }
        }
        
        public static string SMB_ImpersonationErrorEmptyPassword {
            get {
                return ResourceManager.GetString("SMB_ImpersonationErrorEmptyPassword", resourceCulture);
            }
        }
        
        public static string SMB_ImpersonationErrorNoCredentials {
            get {
                return ResourceManager.GetString("SMB_ImpersonationErrorNoCredentials", resourceCulture);
            }
        }
        
        public static string SMB_InvalidPath {
            get {
                return ResourceManager.GetString("SMB_InvalidPath", resourceCulture);
            }
        }
        
        public static string SMB_LocalCredentials {
            get {
                return ResourceManager.GetString("SMB_LocalCredentials", resourceCulture);
            }
        }
        
        public static string SMB_LocalCredentialsNotSetMessage {
            get {
                return ResourceManager.GetString("SMB_LocalCredentialsNotSetMessage", resourceCulture);
            }
        }
        
        public static string SMB_LocalCredentialsNotSetMessage1 {
            get {
                return ResourceManager.GetString("SMB_LocalCredentialsNotSetMessage1", resourceCulture);
            }
        }
        
        public static string SMB_LocalCredentialsNotSetMessage2 {
            get {
                return ResourceManager.GetString("SMB_LocalCredentialsNotSetMessage2", resourceCulture);
            }
        }
        
        public static string SMB_LocalCredentialsNotSetMessage3 {
            get {
                return ResourceManager.GetString("SMB_LocalCredentialsNotSetMessage3", resourceCulture);
            }
        }
        
        public static string SMB_Location {
            get {
                return ResourceManager.GetString("SMB_Location", resourceCulture);
            }
        }
        
        public static string SMB_LocationPath {
            get {
                return ResourceManager.GetString("SMB_LocationPath", resourceCulture);
            }
        }
        
        public static string SMB_NotFoundPath {
            get {
                return ResourceManager.GetString("SMB_NotFoundPath", resourceCulture);
            }
        }
        
        public static string SMB_Password {
            get {
                return ResourceManager.GetString("SMB_Password", resourceCulture);
            }
        }
        
        public static string SMB_Protocol {
            get {
                return ResourceManager.GetString("SMB_Protocol", resourceCulture);
            }
        }
        
        public static string SMB_SaveCredentials {
            get {
                return ResourceManager.GetString("SMB_SaveCredentials", resourceCulture);
            }
        }
        
        public static string SMB_TaskType {
            get {
                return ResourceManager.GetString("SMB_TaskType", resourceCulture);
            }
        }
        
        public static string SMB_TestConnection {
            get {
                return ResourceManager.GetString("SMB_TestConnection", resourceCulture);
            }
        }
        
        public static string SMB_TooManyConnections {
            get {
                return ResourceManager.GetString("SMB_TooManyConnections", resourceCulture);
            }
        }
        
        public static string SMB_UnknownProblem {
            get {
                return ResourceManager.GetString("SMB_UnknownProblem", resourceCulture);
            }
        }
        
        public static string SMB_UseCredentials {
            get {
                return ResourceManager.GetString("SMB_UseCredentials", resourceCulture);
            }
        }
        
        public static string SMB_User {
            get {
                return ResourceManager.GetString("SMB_User", resourceCulture);
            }
        }
        
        public static string SMB_WizardTitle {
            get {
                return ResourceManager.GetString("SMB_WizardTitle", resourceCulture);
            }
        }
        
        public static string SomethingWentWrong {
            get {
                return ResourceManager.GetString("SomethingWentWrong", resourceCulture);
            }
        }
        
        public static string SortBy {
            get {
                return ResourceManager.GetString("SortBy", resourceCulture);
            }
        }
        
        public static string SourceLocationNotExisiting {
            get {
                return ResourceManager.GetString("SourceLocationNotExisiting", resourceCulture);
            }
        }
        
        public static string SpeedLimit {
            get {
                return ResourceManager.GetString("SpeedLimit", resourceCulture);
            }
        }
        
        public static string SpeedUnitkbitOnSec {
            get {
                return ResourceManager.GetString("SpeedUnitkbitOnSec", resourceCulture);
            }
        }
        
        public static string SpeedUnitkBOnSec {
            get {
                return ResourceManager.GetString("SpeedUnitkBOnSec", resourceCulture);
            }
        }
        
        public static string SplashTitle {
            get {
                return ResourceManager.GetString("SplashTitle", resourceCulture);
            }
        }
        
        public static string SQL_BackupFiles {
            get {
                return ResourceManager.GetString("SQL_BackupFiles", resourceCulture);
            }
        }
        
        public static string SQL_BackupGetDatabasesListButtonText {
            get {
                return ResourceManager.GetString("SQL_BackupGetDatabasesListButtonText", resourceCulture);
            }
        }
        
        public static string SQL_DBConnectionExceptionMessage {
            get {
                return ResourceManager.GetString("SQL_DBConnectionExceptionMessage", resourceCulture);
            }
        }
        
        public static string SQL_DifferentialBackupsNumberLabel {
            get {
                return ResourceManager.GetString("SQL_DifferentialBackupsNumberLabel", resourceCulture);
            }
        }
        
        public static string SQL_MissingFullBackupMessage {
            get {
                return ResourceManager.GetString("SQL_MissingFullBackupMessage", resourceCulture);
            }
        }
        
        public static string SQL_OutOfTempSpaceMessage {
            get {
                return ResourceManager.GetString("SQL_OutOfTempSpaceMessage", resourceCulture);
            }
        }
        
        public static string SQL_SMONotInstalledExceptionMessage {
            get {
                return ResourceManager.GetString("SQL_SMONotInstalledExceptionMessage", resourceCulture);
            }
        }
        
        public static string SQL_TaskNotFound {
            get {
                return ResourceManager.GetString("SQL_TaskNotFound", resourceCulture);
            }
        }
        
        public static string SQLListEmptyErrorMsg {
            get {
                return ResourceManager.GetString("SQLListEmptyErrorMsg", resourceCulture);
            }
        }
        
        public static string SQLRestoreTool {
            get {
                return ResourceManager.GetString("SQLRestoreTool", resourceCulture);
            }
        }
        
        public static string SQLServerAdditionsNotAvailable {
            get {
                return ResourceManager.GetString("SQLServerAdditionsNotAvailable", resourceCulture);
            }
        }
        
        public static string SQLServerConfig {
            get {
                return ResourceManager.GetString("SQLServerConfig", resourceCulture);
            }
        }
        
        public static string SQLServerInheritedScheduleName {
            get {
                return ResourceManager.GetString("SQLServerInheritedScheduleName", resourceCulture);
            }
        }
        
        public static string SQLServersListingInProgress {
            get {
                return ResourceManager.GetString("SQLServersListingInProgress", resourceCulture);
            }
        }
        
        public static string SSF_ServiceNotFound {
            get {
                return ResourceManager.GetString("SSF_ServiceNotFound", resourceCulture);
            }
        }
        
        public static string SSF_StartingService {
            get {
                return ResourceManager.GetString("SSF_StartingService", resourceCulture);
            }
        }
        
        public static string SSF_StartServiceButton {
            get {
                return ResourceManager.GetString("SSF_StartServiceButton", resourceCulture);
            }
        }
        
        public static string SSF_Status {
            get {
                return ResourceManager.GetString("SSF_Status", resourceCulture);
            }
        }
        
        public static string SSF_Title {
            get {
                return ResourceManager.GetString("SSF_Title", resourceCulture);
            }
        }
        
        public static string SSILE_SynchronizationSubtreeIsLockedExceptionMessage {
            get {
                return ResourceManager.GetString("SSILE_SynchronizationSubtreeIsLockedExceptionMessage", resourceCulture);
            }
        }
        
        public static string SSNLE_SynchronizationSubtreeNotLockedExceptionMessage {
            get {
                return ResourceManager.GetString("SSNLE_SynchronizationSubtreeNotLockedExceptionMessage", resourceCulture);
            }
        }
        
        public static string SSOAccountLocked {
            get {
                return ResourceManager.GetString("SSOAccountLocked", resourceCulture);
            }
        }
        
        public static string ST_EmptyIconList {
            get {
                return ResourceManager.GetString("ST_EmptyIconList", resourceCulture);
            }
        }
        
        public static string ST_IServiceAdministratorUnavabileError {
            get {
                return ResourceManager.GetString("ST_IServiceAdministratorUnavabileError", resourceCulture);
            }
        }
        
        public static string ST_ServiceUnavabileError {
            get {
                return ResourceManager.GetString("ST_ServiceUnavabileError", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string Status_Files {
            get {
                return ResourceManager.GetString("Status_Files", resourceCulture);
            }
        }
        
        public static string Status_Left {
            get {
                return ResourceManager.GetString("Status_Left", resourceCulture);
            }
        }
        
        public static string Status_Saved {
            get {
                return ResourceManager.GetString("Status_Saved", resourceCulture);
            }
        }
        
        public static string Street {
            get {
                return ResourceManager.GetString("Street", resourceCulture);
            }
        }
        
        public static string SUF_City {
            get {
                return ResourceManager.GetString("SUF_City", resourceCulture);
            }
        }
        
        public static string SUF_FirstName {
            get {
                return ResourceManager.GetString("SUF_FirstName", resourceCulture);
            }
        }
        
        public static string SUF_LastName {
            get {
                return ResourceManager.GetString("SUF_LastName", resourceCulture);
            }
        }
        
        public static string SUF_SearchButton {
            get {
                return ResourceManager.GetString("SUF_SearchButton", resourceCulture);
            }
        }
        
        public static string SUF_SearchCriteriaInvalidMessage {
            get {
                return ResourceManager.GetString("SUF_SearchCriteriaInvalidMessage", resourceCulture);
            }
        }
        
        public static string SUF_ShareButton {
            get {
                return ResourceManager.GetString("SUF_ShareButton", resourceCulture);
            }
        }
        
        public static string SUF_Text {
            get {
                return ResourceManager.GetString("SUF_Text", resourceCulture);
            }
        }
        
        public static string SUF_UserNotSelectedMessage {
            get {
                return ResourceManager.GetString("SUF_UserNotSelectedMessage", resourceCulture);
            }
        }
        
        public static string SUF_UsersNotFoundMessage {
            get {
                return ResourceManager.GetString("SUF_UsersNotFoundMessage", resourceCulture);
            }
        }
        
        public static string SuggestionsDescription {
            get {
                return ResourceManager.GetString("SuggestionsDescription", resourceCulture);
            }
        }
        
        public static string SuggestionsMessage {
            get {
                return ResourceManager.GetString("SuggestionsMessage", resourceCulture);
            }
        }
        
        public static string SuggestionsSendingFailed {
            get {
                return ResourceManager.GetString("SuggestionsSendingFailed", resourceCulture);
            }
        }
        
        public static string SuggestionsSendingFinish {
            get {
                return ResourceManager.GetString("SuggestionsSendingFinish", resourceCulture);
            }
        }
        
        public static string SuggestionsSendingInProgress {
            get {
                return ResourceManager.GetString("SuggestionsSendingInProgress", resourceCulture);
            }
        }
        
        public static string SyncFolderShortcut {
            get {
                return ResourceManager.GetString("SyncFolderShortcut", resourceCulture);
            }
        }
        
        public static string SyncFolderShortcutDescription {
            get {
                return ResourceManager.GetString("SyncFolderShortcutDescription", resourceCulture);
            }
        }
        
        public static string SyncFolderShortcutProfiled {
            get {
                return ResourceManager.GetString("SyncFolderShortcutProfiled", resourceCulture);
            }
        }
        
        public static string SyncFolderShortcutProfiledDescription {
            get {
                return ResourceManager.GetString("SyncFolderShortcutProfiledDescription", resourceCulture);
            }
        }
        
        public static string SynchronizationPath {
            get {
                return ResourceManager.GetString("SynchronizationPath", resourceCulture);
            }
        }
        
        public static string SynchronizationProperties {
            get {
                return ResourceManager.GetString("SynchronizationProperties", resourceCulture);
            }
        }
        
        public static string SynchronizationRoot {
            get {
                return ResourceManager.GetString("SynchronizationRoot", resourceCulture);
            }
        }
        
        public static string SynchronizeContent {
            get {
                return ResourceManager.GetString("SynchronizeContent", resourceCulture);
            }
        }
        
        public static string SystemFilesDeny {
            get {
                return ResourceManager.GetString("SystemFilesDeny", resourceCulture);
            }
        }
        
        public static string TaskCount {
            get {
                return ResourceManager.GetString("TaskCount", resourceCulture);
            }
        }
        
        public static string TaskName {
            get {
                return ResourceManager.GetString("TaskName", resourceCulture);
            }
        }
        
        public static string TasksInProgress {
            get {
                return ResourceManager.GetString("TasksInProgress", resourceCulture);
            }
        }
        
        public static string TasksParameters {
            get {
                return ResourceManager.GetString("TasksParameters", resourceCulture);
            }
        }
        
        public static string TaskType {
            get {
                return ResourceManager.GetString("TaskType", resourceCulture);
            }
        }
        
        public static string TE_NewProfileNameFiller {
            get {
                return ResourceManager.GetString("TE_NewProfileNameFiller", resourceCulture);
            }
        }
        
        public static string TEF_Next {
            get {
                return ResourceManager.GetString("TEF_Next", resourceCulture);
            }
        }
        
        public static string TEF_Prev {
            get {
                return ResourceManager.GetString("TEF_Prev", resourceCulture);
            }
        }
        
        public static string TempFolder {
            get {
                return ResourceManager.GetString("TempFolder", resourceCulture);
            }
        }
        
        public static string TemporaryDownloadFolder {
            get {
                return ResourceManager.GetString("TemporaryDownloadFolder", resourceCulture);
            }
        }
        
        public static string TerabytesAbbrev {
            get {
                return ResourceManager.GetString("TerabytesAbbrev", resourceCulture);
            }
        }
        
        public static string ThanksForReport1 {
            get {
                return ResourceManager.GetString("ThanksForReport1", resourceCulture);
            }
        }
        
        public static string ThanksForReport2 {
            get {
                return ResourceManager.GetString("ThanksForReport2", resourceCulture);
            }
        }
        
        public static string ThanksForReport3 {
            get {
                return ResourceManager.GetString("ThanksForReport3", resourceCulture);
            }
        }
        
        public static string Tiles {
            get {
                return ResourceManager.GetString("Tiles", resourceCulture);
            }
        }
        
        public static string TimeIntervalMustBeLongerThenTimePeriodError {
            get {
                return ResourceManager.GetString("TimeIntervalMustBeLongerThenTimePeriodError", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string TooManyCommandsExecuted {
            get {
                return ResourceManager.GetString("TooManyCommandsExecuted", resourceCulture);
            }
        }
        
        public static string TQTS_InvalidStatus {
            get {
                return ResourceManager.GetString("TQTS_InvalidStatus", resourceCulture);
            }
        }
        
        public static string TQTS_InvalidStatus1 {
            get {
                return ResourceManager.GetString("TQTS_InvalidStatus1", resourceCulture);
            }
        }
        
        public static string TransferStoppedInfo {
            get {
                return ResourceManager.GetString("TransferStoppedInfo", resourceCulture);
            }
        }
        
        public static string TranslationChangeHint {
            get {
                return ResourceManager.GetString("TranslationChangeHint", resourceCulture);
            }
        }
        
        public static string TriggerNotFound {
            get {
                return ResourceManager.GetString("TriggerNotFound", resourceCulture);
            }
        }
        
        public static string Triggers {
            get {
                return ResourceManager.GetString("Triggers", resourceCulture);
            }
        }
        
        public static string TriggersList {
            get {
                return ResourceManager.GetString("TriggersList", resourceCulture);
            }
        }
        
        public static string TT_AddFilterButton {
            get {
                return ResourceManager.GetString("TT_AddFilterButton", resourceCulture);
            }
        }
        
        public static string TT_AddingNormalElementToSynchronizedFolder {
            get {
                return ResourceManager.GetString("TT_AddingNormalElementToSynchronizedFolder", resourceCulture);
            }
        }
        
        public static string TT_AddScheduleButton {
            get {
                return ResourceManager.GetString("TT_AddScheduleButton", resourceCulture);
            }
        }
        
        public static string TT_AutoLoginCheckBox_FS {
            get {
                return ResourceManager.GetString("TT_AutoLoginCheckBox_FS", resourceCulture);
            }
        }
        
        public static string TT_AutoLoginGuiCheckBox_FS {
            get {
                return ResourceManager.GetString("TT_AutoLoginGuiCheckBox_FS", resourceCulture);
            }
        }
        
        public static string TT_AutoStartBackupsCheckBox_FS {
            get {
                return ResourceManager.GetString("TT_AutoStartBackupsCheckBox_FS", resourceCulture);
            }
        }
        
        public static string TT_BackupToIBard {
            get {
                return ResourceManager.GetString("TT_BackupToIBard", resourceCulture);
            }
        }
        
        public static string TT_CantShareSynchronizedFileToWrite {
            get {
                return ResourceManager.GetString("TT_CantShareSynchronizedFileToWrite", resourceCulture);
            }
        }
        
        public static string TT_ConfirmNewPasswordBox {
            get {
                return ResourceManager.GetString("TT_ConfirmNewPasswordBox", resourceCulture);
            }
        }
        
        public static string TT_CopyToIBard {
            get {
                return ResourceManager.GetString("TT_CopyToIBard", resourceCulture);
            }
        }
        
        public static string TT_CryptograhicKeyTextBlock {
            get {
                return ResourceManager.GetString("TT_CryptograhicKeyTextBlock", resourceCulture);
            }
        }
        
        public static string TT_CurrentPasswordBox {
            get {
                return ResourceManager.GetString("TT_CurrentPasswordBox", resourceCulture);
            }
        }
        
        public static string TT_DatabaseBackupMenuItemOnDisabled {
            get {
                return ResourceManager.GetString("TT_DatabaseBackupMenuItemOnDisabled", resourceCulture);
            }
        }
        
        public static string TT_EditScheduleButton {
            get {
                return ResourceManager.GetString("TT_EditScheduleButton", resourceCulture);
            }
        }
        
        public static string TT_EnableTransparency {
            get {
                return ResourceManager.GetString("TT_EnableTransparency", resourceCulture);
            }
        }
        
        public static string TT_EncryptCheckBox_FS {
            get {
                return ResourceManager.GetString("TT_EncryptCheckBox_FS", resourceCulture);
            }
        }
        
        public static string TT_EncryptCheckBox_OnDisabled {
            get {
                return ResourceManager.GetString("TT_EncryptCheckBox_OnDisabled", resourceCulture);
            }
        }
        
        public static string TT_FiltersComboBox {
            get {
                return ResourceManager.GetString("TT_FiltersComboBox", resourceCulture);
            }
        }
        
        public static string TT_IBardDriveProgressBar {
            get {
                return ResourceManager.GetString("TT_IBardDriveProgressBar", resourceCulture);
            }
        }
        
        public static string TT_IBardDriveReverseProgressBar {
            get {
                return ResourceManager.GetString("TT_IBardDriveReverseProgressBar", resourceCulture);
            }
        }
        
        public static string TT_IBardPathTextBox {
            get {
                return ResourceManager.GetString("TT_IBardPathTextBox", resourceCulture);
            }
        }
        
        public static string TT_MaximumDBBackupsNumericUpDown {
            get {
                return ResourceManager.GetString("TT_MaximumDBBackupsNumericUpDown", resourceCulture);
            }
        }
        
        public static string TT_MaximumDifferentialDBBcakupsNumericUpDown {
            get {
                return ResourceManager.GetString("TT_MaximumDifferentialDBBcakupsNumericUpDown", resourceCulture);
            }
        }
        
        public static string TT_NewPasswordBox {
            get {
                return ResourceManager.GetString("TT_NewPasswordBox", resourceCulture);
            }
        }
        
        public static string TT_NoWritePrivilage {
            get {
                return ResourceManager.GetString("TT_NoWritePrivilage", resourceCulture);
            }
        }
        
        public static string TT_PlayPauseButton_CheckedArgs {
            get {
                return ResourceManager.GetString("TT_PlayPauseButton_CheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_PlayPauseButton_UncheckedArgs {
            get {
                return ResourceManager.GetString("TT_PlayPauseButton_UncheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_PlayPauseDownloadButton_FS {
            get {
                return ResourceManager.GetString("TT_PlayPauseDownloadButton_FS", resourceCulture);
            }
        }
        
        public static string TT_PlayPauseUploadButton_FS {
            get {
                return ResourceManager.GetString("TT_PlayPauseUploadButton_FS", resourceCulture);
            }
        }
        
        public static string TT_RefreshAccountDetails {
            get {
                return ResourceManager.GetString("TT_RefreshAccountDetails", resourceCulture);
            }
        }
        
        public static string TT_RefreshDatabasesList {
            get {
                return ResourceManager.GetString("TT_RefreshDatabasesList", resourceCulture);
            }
        }
        
        public static string TT_RefreshOwnersAndGroups {
            get {
                return ResourceManager.GetString("TT_RefreshOwnersAndGroups", resourceCulture);
            }
        }
        
        public static string TT_RefreshUserProfile {
            get {
                return ResourceManager.GetString("TT_RefreshUserProfile", resourceCulture);
            }
        }
        
        public static string TT_SchedulesComboBox {
            get {
                return ResourceManager.GetString("TT_SchedulesComboBox", resourceCulture);
            }
        }
        
        public static string TT_ServersListComboBox {
            get {
                return ResourceManager.GetString("TT_ServersListComboBox", resourceCulture);
            }
        }
        
        public static string TT_ShowHideTransferedFilesToggleButton_FS {
            get {
                return ResourceManager.GetString("TT_ShowHideTransferedFilesToggleButton_FS", resourceCulture);
            }
        }
        
        public static string TT_StopDownloadButton {
            get {
                return ResourceManager.GetString("TT_StopDownloadButton", resourceCulture);
            }
        }
        
        public static string TT_StopUploadButton {
            get {
                return ResourceManager.GetString("TT_StopUploadButton", resourceCulture);
            }
        }
        
        public static string TT_SynchronizeToIBard {
            get {
                return ResourceManager.GetString("TT_SynchronizeToIBard", resourceCulture);
            }
        }
        
        public static string TT_ToggleButton_DefaultCheckedArgs {
            get {
                return ResourceManager.GetString("TT_ToggleButton_DefaultCheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_ToggleButton_DefaultUncheckedArgs {
            get {
                return ResourceManager.GetString("TT_ToggleButton_DefaultUncheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_ToggleButton_HideCheckedArgs {
            get {
                return ResourceManager.GetString("TT_ToggleButton_HideCheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_ToggleButton_ShowCheckedArgs {
            get {
                return ResourceManager.GetString("TT_ToggleButton_ShowCheckedArgs", resourceCulture);
            }
        }
        
        public static string TT_UseVSSCheckBox {
            get {
                return ResourceManager.GetString("TT_UseVSSCheckBox", resourceCulture);
            }
        }
        
        public static string TT_ZIPCompressionCheckBox_FS {
            get {
                return ResourceManager.GetString("TT_ZIPCompressionCheckBox_FS", resourceCulture);
            }
        }
        
        public static string UAF_AlreadyMoveInThisPlace {
            get {
                return ResourceManager.GetString("UAF_AlreadyMoveInThisPlace", resourceCulture);
            }
        }
        
        public static string UAF_AttemptToAddToSynchronizedDir {
            get {
                return ResourceManager.GetString("UAF_AttemptToAddToSynchronizedDir", resourceCulture);
            }
        }
        
        public static string UAF_Cancel {
            get {
                return ResourceManager.GetString("UAF_Cancel", resourceCulture);
            }
        }
        
        public static string UAF_CantBackupTargetFolderContainsBackupedElements {
            get {
                return ResourceManager.GetString("UAF_CantBackupTargetFolderContainsBackupedElements", resourceCulture);
            }
        }
        
        public static string UAF_CantBackupToTargetFolderException {
            get {
                return ResourceManager.GetString("UAF_CantBackupToTargetFolderException", resourceCulture);
            }
        }
        
        public static string UAF_CantOverwriteBackupedElementsException {
            get {
                return ResourceManager.GetString("UAF_CantOverwriteBackupedElementsException", resourceCulture);
            }
        }
        
        public static string UAF_ChooseTargetRestorePlace {
            get {
                return ResourceManager.GetString("UAF_ChooseTargetRestorePlace", resourceCulture);
            }
        }
        
        public static string UAF_ConfirmLocalElementRename {
            get {
                return ResourceManager.GetString("UAF_ConfirmLocalElementRename", resourceCulture);
            }
        }
        
        public static string UAF_ConfirmRemoveAllPreviousVersions {
            get {
                return ResourceManager.GetString("UAF_ConfirmRemoveAllPreviousVersions", resourceCulture);
            }
        }
        
        public static string UAF_CopyAttemptToSynchronizedDir {
            get {
                return ResourceManager.GetString("UAF_CopyAttemptToSynchronizedDir", resourceCulture);
            }
        }
        
        public static string UAF_DefaultProfile {
            get {
                return ResourceManager.GetString("UAF_DefaultProfile", resourceCulture);
            }
        }
        
        public static string UAF_ElementBackupForbiddenByFilter {
            get {
                return ResourceManager.GetString("UAF_ElementBackupForbiddenByFilter", resourceCulture);
            }
        }
        
        public static string UAF_ElementDoesntExist {
            get {
                return ResourceManager.GetString("UAF_ElementDoesntExist", resourceCulture);
            }
        }
        
        public static string UAF_FileAcessedByOtherProcess {
            get {
                return ResourceManager.GetString("UAF_FileAcessedByOtherProcess", resourceCulture);
            }
        }
        
        public static string UAF_FolderContainsSynchronizedChildren {
            get {
                return ResourceManager.GetString("UAF_FolderContainsSynchronizedChildren", resourceCulture);
            }
        }
        
        public static string UAF_MoveFile {
            get {
                return ResourceManager.GetString("UAF_MoveFile", resourceCulture);
            }
        }
        
        public static string UAF_OK {
            get {
                return ResourceManager.GetString("UAF_OK", resourceCulture);
            }
        }
        
        public static string UAF_SourceAndDestinationAreTheSame {
            get {
                return ResourceManager.GetString("UAF_SourceAndDestinationAreTheSame", resourceCulture);
            }
        }
        
        public static string UAF_SynchronizationLost {
            get {
                return ResourceManager.GetString("UAF_SynchronizationLost", resourceCulture);
            }
        }
        
        public static string UAF_Text {
            get {
                return ResourceManager.GetString("UAF_Text", resourceCulture);
            }
        }
        
        public static string UAF_Title {
            get {
                return ResourceManager.GetString("UAF_Title", resourceCulture);
            }
        }
        
        public static string UAF_UserProfile {
            get {
                return ResourceManager.GetString("UAF_UserProfile", resourceCulture);
            }
        }
        
        public static string UAF_WindowTitle {
            get {
                return ResourceManager.GetString("UAF_WindowTitle", resourceCulture);
            }
        }
        
        public static string UAF_WrongCopyTarget {
            get {
                return ResourceManager.GetString("UAF_WrongCopyTarget", resourceCulture);
            }
        }
        
        public static string UECE_UnknownErrorCodeException {
            get {
                return ResourceManager.GetString("UECE_UnknownErrorCodeException", resourceCulture);
            }
        }
        
        public static string UIF_ClientExpired {
            get {
                return ResourceManager.GetString("UIF_ClientExpired", resourceCulture);
            }
        }
        
        public static string UIF_ClientExpiredLinkMessage {
            get {
                return ResourceManager.GetString("UIF_ClientExpiredLinkMessage", resourceCulture);
            }
        }
        
        public static string UIF_ClientExpiredQuit {
            get {
                return ResourceManager.GetString("UIF_ClientExpiredQuit", resourceCulture);
            }
        }
        
        public static string UIF_CurrentIsNewest {
            get {
                return ResourceManager.GetString("UIF_CurrentIsNewest", resourceCulture);
            }
        }
        
        public static string UIF_CurrentIsNewestDetails {
            get {
                return ResourceManager.GetString("UIF_CurrentIsNewestDetails", resourceCulture);
            }
        }
        
        public static string UIF_DownloadNewVersion {
            get {
                return ResourceManager.GetString("UIF_DownloadNewVersion", resourceCulture);
            }
        }
        
        public static string UIF_NewVersion {
            get {
                return ResourceManager.GetString("UIF_NewVersion", resourceCulture);
            }
        }
        
        public static string UIF_Title {
            get {
                return ResourceManager.GetString("UIF_Title", resourceCulture);
            }
        }
        
        public static string UIF_TitleHeader {
            get {
                return ResourceManager.GetString("UIF_TitleHeader", resourceCulture);
            }
        }
        
        public static string UITT_IsFolderException {
            get {
                return ResourceManager.GetString("UITT_IsFolderException", resourceCulture);
            }
        }
        
        public static string UITT_RemotePathException {
            get {
                return ResourceManager.GetString("UITT_RemotePathException", resourceCulture);
            }
        }
        
        public static string UITT_TasksException {
            get {
                return ResourceManager.GetString("UITT_TasksException", resourceCulture);
            }
        }
        
        public static string UntilTime {
            get {
                return ResourceManager.GetString("UntilTime", resourceCulture);
            }
        }
        
        public static string UploadSpeedLimit {
            get {
                return ResourceManager.GetString("UploadSpeedLimit", resourceCulture);
            }
        }
        
        public static string URL_AutoLogin {
            get {
                return ResourceManager.GetString("URL_AutoLogin", resourceCulture);
            }
        }
        
        public static string URL_AutoLogin1 {
            get {
                return ResourceManager.GetString("URL_AutoLogin1", resourceCulture);
            }
        }
        
        public static string URL_CreateAccount {
            get {
                return ResourceManager.GetString("URL_CreateAccount", resourceCulture);
            }
        }
        
        public static string URL_DBScheduleNotEfficient {
            get {
                return ResourceManager.GetString("URL_DBScheduleNotEfficient", resourceCulture);
            }
        }
        
        public static string URL_DownloadIBard {
            get {
                return ResourceManager.GetString("URL_DownloadIBard", resourceCulture);
            }
        }
        
        public static string URL_EditProfileInfo {
            get {
                return ResourceManager.GetString("URL_EditProfileInfo", resourceCulture);
            }
        }
        
        public static string URL_EmptySQLServerDatabasesList {
            get {
                return ResourceManager.GetString("URL_EmptySQLServerDatabasesList", resourceCulture);
            }
        }
        
        public static string URL_FaqWebPage {
            get {
                return ResourceManager.GetString("URL_FaqWebPage", resourceCulture);
            }
        }
        
        public static string URL_HELP_MAIL {
            get {
                return ResourceManager.GetString("URL_HELP_MAIL", resourceCulture);
            }
        }
        
        public static string URL_IBardWebPage {
            get {
                return ResourceManager.GetString("URL_IBardWebPage", resourceCulture);
            }
        }
        
        public static string URL_InvitationHelp {
            get {
                return ResourceManager.GetString("URL_InvitationHelp", resourceCulture);
            }
        }
        
        public static string URL_InvitationInfo {
            get {
                return ResourceManager.GetString("URL_InvitationInfo", resourceCulture);
            }
        }
        
        public static string URL_QuickRegister {
            get {
                return ResourceManager.GetString("URL_QuickRegister", resourceCulture);
            }
        }
        
        public static string URL_RecoverIBardPassword {
            get {
                return ResourceManager.GetString("URL_RecoverIBardPassword", resourceCulture);
            }
        }
        
        public static string URL_RsyncAdress {
            get {
                return ResourceManager.GetString("URL_RsyncAdress", resourceCulture);
            }
        }
        
        public static string URL_SharingLinkFormat {
            get {
                return ResourceManager.GetString("URL_SharingLinkFormat", resourceCulture);
            }
        }
        
        public static string URL_SQLListEmptyFaqURL {
            get {
                return ResourceManager.GetString("URL_SQLListEmptyFaqURL", resourceCulture);
            }
        }
        
        public static string URL_UpgradeAccountType {
            get {
                return ResourceManager.GetString("URL_UpgradeAccountType", resourceCulture);
            }
        }
        
        public static string UrlCSMApi {
            get {
                return ResourceManager.GetString("UrlCSMApi", resourceCulture);
            }
        }
        
        public static string UrlMarket {
            get {
                return ResourceManager.GetString("UrlMarket", resourceCulture);
            }
        }
        
        public static string UrlPricing {
            get {
                return ResourceManager.GetString("UrlPricing", resourceCulture);
            }
        }
        
        public static string UrlProfileAPI {
            get {
                return ResourceManager.GetString("UrlProfileAPI", resourceCulture);
            }
        }
        
        public static string UseCreator {
            get {
                return ResourceManager.GetString("UseCreator", resourceCulture);
            }
        }
        
        public static string UserGuide {
            get {
                return ResourceManager.GetString("UserGuide", resourceCulture);
            }
        }
        
        public static string UseRMB {
            get {
                return ResourceManager.GetString("UseRMB", resourceCulture);
            }
        }
        
        public static string UserMenuProfile {
            get {
                return ResourceManager.GetString("UserMenuProfile", resourceCulture);
            }
        }
        
        public static string UseVSSCheckboxText {
            get {
                return ResourceManager.GetString("UseVSSCheckboxText", resourceCulture);
            }
        }
        
        public static string UseVSSGroupText {
            get {
                return ResourceManager.GetString("UseVSSGroupText", resourceCulture);
            }
        }
        
        public static string UTT_ParentPathNotExists {
            get {
                return ResourceManager.GetString("UTT_ParentPathNotExists", resourceCulture);
            }
        }
        
        public static string UW_Apply {
            get {
                return ResourceManager.GetString("UW_Apply", resourceCulture);
            }
        }
        
        public static string UW_Cancel {
            get {
                return ResourceManager.GetString("UW_Cancel", resourceCulture);
            }
        }
        
        public static string UW_Close {
            get {
                return ResourceManager.GetString("UW_Close", resourceCulture);
            }
        }
        
        public static string UW_Error {
            get {
                return ResourceManager.GetString("UW_Error", resourceCulture);
            }
        }
        
        public static string UW_FileName {
            get {
                return ResourceManager.GetString("UW_FileName", resourceCulture);
            }
        }
        
        public static string UW_Information {
            get {
                return ResourceManager.GetString("UW_Information", resourceCulture);
            }
        }
        
        public static string UW_Login {
            get {
                return ResourceManager.GetString("UW_Login", resourceCulture);
            }
        }
        
        public static string UW_NewElementName {
            get {
                return ResourceManager.GetString("UW_NewElementName", resourceCulture);
            }
        }
        
        public static string UW_No {
            get {
                return ResourceManager.GetString("UW_No", resourceCulture);
            }
        }
        
        public static string UW_NoLimits {
            get {
                return ResourceManager.GetString("UW_NoLimits", resourceCulture);
            }
        }
        
        public static string UW_OK {
            get {
                return ResourceManager.GetString("UW_OK", resourceCulture);
            }
        }
        
        public static string UW_Omit {
            get {
                return ResourceManager.GetString("UW_Omit", resourceCulture);
            }
        }
        
        public static string UW_Retry {
            get {
                return ResourceManager.GetString("UW_Retry", resourceCulture);
            }
        }
        
        public static string UW_Warning {
            get {
                return ResourceManager.GetString("UW_Warning", resourceCulture);
            }
        }
        
        public static string UW_Yes {
            get {
                return ResourceManager.GetString("UW_Yes", resourceCulture);
            }
        }
        
        public static string ValidatesOnExceptionMessage {
            get {
                return ResourceManager.GetString("ValidatesOnExceptionMessage", resourceCulture);
            }
        }
        
        public static string ValidUntilMessage {
            get {
                return ResourceManager.GetString("ValidUntilMessage", resourceCulture);
            }
        }
        
        public static string VD_MySharedFilesDirName {
            get {
                return ResourceManager.GetString("VD_MySharedFilesDirName", resourceCulture);
            }
        }
        
        public static string VD_MySharedFilesDirName1 {
            get {
                return ResourceManager.GetString("VD_MySharedFilesDirName1", resourceCulture);
            }
        }
        
        public static string VD_OthersSharedFilesDirName {
            get {
                return ResourceManager.GetString("VD_OthersSharedFilesDirName", resourceCulture);
            }
        }
        
        public static string VD_OthersSharedFilesDirName1 {
            get {
                return ResourceManager.GetString("VD_OthersSharedFilesDirName1", resourceCulture);
            }
        }
        
        public static string VD_Root {
            get {
                return ResourceManager.GetString("VD_Root", resourceCulture);
            }
        }
        
        public static string VD_Root1 {
            get {
                return ResourceManager.GetString("VD_Root1", resourceCulture);
            }
        }
        
        public static string VD_StatusException {
            get {
                return ResourceManager.GetString("VD_StatusException", resourceCulture);
            }
        }
        
        public static string VD_WriteOperationDenied {
            get {
                return ResourceManager.GetString("VD_WriteOperationDenied", resourceCulture);
            }
        }
        
        public static string VerbalStatusAnalyzing {
            get {
                return ResourceManager.GetString("VerbalStatusAnalyzing", resourceCulture);
            }
        }
        
        public static string VerbalStatusIdle {
            get {
                return ResourceManager.GetString("VerbalStatusIdle", resourceCulture);
            }
        }
        
        public static string VerbalStatusTransferring {
            get {
                return ResourceManager.GetString("VerbalStatusTransferring", resourceCulture);
            }
        }
        
        public static string VersionDisabledMessage {
            get {
                return ResourceManager.GetString("VersionDisabledMessage", resourceCulture);
            }
        }
        
        public static string VersionInfoWindowTitle {
            get {
                return ResourceManager.GetString("VersionInfoWindowTitle", resourceCulture);
            }
        }
        
        public static string Versioning_Title {
            get {
                return ResourceManager.GetString("Versioning_Title", resourceCulture);
            }
        }
        
        public static string VersionIsExpired {
            get {
                return ResourceManager.GetString("VersionIsExpired", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string VssErrorMessage {
            get {
                return ResourceManager.GetString("VssErrorMessage", resourceCulture);
            }
        }
        
        public static string Weekly {
            get {
                return ResourceManager.GetString("Weekly", resourceCulture);
            }
        }
        
        public static string WeeklyRepeat {
            get {
                return ResourceManager.GetString("WeeklyRepeat", resourceCulture);
            }
        }
        
        public static string WeeksInDays {
            get {
                return ResourceManager.GetString("WeeksInDays", resourceCulture);
            }
        }
        
        public static string WelcomeInfoMessage {
            get {
                return ResourceManager.GetString("WelcomeInfoMessage", resourceCulture);
            }
        }
        
        public static string WelcomeMessage {
            get {
                return ResourceManager.GetString("WelcomeMessage", resourceCulture);
            }
        }
        
        public static string WelcomeWindowTitle {
            get {
                return ResourceManager.GetString("WelcomeWindowTitle", resourceCulture);
            }
        }
        
        public static string WF_Text {
            get {
                return ResourceManager.GetString("WF_Text", resourceCulture);
            }
        }
        
        public static string WFGP_AttentionMessage {
            get {
                return ResourceManager.GetString("WFGP_AttentionMessage", resourceCulture);
            }
        }
        
        public static string WFGP_CloseOpenedLaterConfirmDeleteWindow {
            get {
                return ResourceManager.GetString("WFGP_CloseOpenedLaterConfirmDeleteWindow", resourceCulture);
            }
        }
        
        public static string WFGP_CloseOpenedLaterConfirmRenameWindow {
            get {
                return ResourceManager.GetString("WFGP_CloseOpenedLaterConfirmRenameWindow", resourceCulture);
            }
        }
        
        public static string WFGP_CloseOpenedLaterSelectAddWindow {
            get {
                return ResourceManager.GetString("WFGP_CloseOpenedLaterSelectAddWindow", resourceCulture);
            }
        }
        
        public static string WFGP_ConfirmDeleteFiles {
            get {
                return ResourceManager.GetString("WFGP_ConfirmDeleteFiles", resourceCulture);
            }
        }
        
        public static string WFGP_ConfirmDownloadCrashRecovery {
            get {
                return ResourceManager.GetString("WFGP_ConfirmDownloadCrashRecovery", resourceCulture);
            }
        }
        
        public static string WFGP_ConfirmDownloadWithOverwrite {
            get {
                return ResourceManager.GetString("WFGP_ConfirmDownloadWithOverwrite", resourceCulture);
            }
        }
        
        public static string WFGP_CrashRecoveryTitle {
            get {
                return ResourceManager.GetString("WFGP_CrashRecoveryTitle", resourceCulture);
            }
        }
        
        public static string WFGP_DownloadQueryTitle {
            get {
                return ResourceManager.GetString("WFGP_DownloadQueryTitle", resourceCulture);
            }
        }
        
        public static string WFGP_RestoreDescription {
            get {
                return ResourceManager.GetString("WFGP_RestoreDescription", resourceCulture);
            }
        }
        
        public static string WFGP_UnableToDeleteFile {
            get {
                return ResourceManager.GetString("WFGP_UnableToDeleteFile", resourceCulture);
            }
        }
        
        public static string WhenComputerIsIdleFor {
            get {
                return ResourceManager.GetString("WhenComputerIsIdleFor", resourceCulture);
            }
        }
        
        public static string WhenDifferentialBackupNotPossible {
            get {
                return ResourceManager.GetString("WhenDifferentialBackupNotPossible", resourceCulture);
            }
        }
        
        public static string WhichBackupWizardQuestion {
            get {
                return ResourceManager.GetString("WhichBackupWizardQuestion", resourceCulture);
            }
        }
        
        public static string WpfInitializationSplashText {
            get {
                return ResourceManager.GetString("WpfInitializationSplashText", resourceCulture);
            }
        }
        
        public static string Write {
            get {
                return ResourceManager.GetString("Write", resourceCulture);
            }
        }
        
        public static string WrongBackupFileTypeInfo {
            get {
                return ResourceManager.GetString("WrongBackupFileTypeInfo", resourceCulture);
            }
        }
        
        public static string WrongCredentialsInfo {
            get {
                return ResourceManager.GetString("WrongCredentialsInfo", resourceCulture);
            }
        }
        
        public static string WrongEmail {
            get {
                return ResourceManager.GetString("WrongEmail", resourceCulture);
            }
        }
        
        public static string WrongGUIPrincipalError {
            get {
                return ResourceManager.GetString("WrongGUIPrincipalError", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string YourAccount {
            get {
                return ResourceManager.GetString("YourAccount", resourceCulture);
            }
        }
        
        public static string YourFilesAreNotSafe {
            get {
                return ResourceManager.GetString("YourFilesAreNotSafe", resourceCulture);
            }
        }
        
        public static string YourFilesAreSafe {
            get {
                return ResourceManager.GetString("YourFilesAreSafe", resourceCulture);
            }
        }
        
        public static string YourPlanMessage {
            get {
                return ResourceManager.GetString("YourPlanMessage", resourceCulture);
            }
        }
        
        public static string YourVersion {
            get {
                return ResourceManager.GetString("YourVersion", resourceCulture);
            }
        }
        
        public static string ZipFileDecompressErrorInfo {
            get {
                return ResourceManager.GetString("ZipFileDecompressErrorInfo", resourceCulture);
            }
        }
    }
}
