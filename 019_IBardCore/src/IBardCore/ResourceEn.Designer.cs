namespace IBardCore {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ResourceEn {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceEn() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringResolver.GetString(627444831), typeof(ResourceEn).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account expired.
        /// </summary>
        public static string AEE_AccountExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448282), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        public static string BS_Interval {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448259), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not connect to the client..
        /// </summary>
        public static string CE_ConnectionError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448305), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error code:.
        /// </summary>
        public static string CE_ErrorCode {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448222), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application is not connected to client..
        /// </summary>
        public static string CE_NotConnected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448205), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the server lost..
        /// </summary>
        public static string CLE_ConnectionLost {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448247), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path array is empty!.
        /// </summary>
        public static string CMIP_PathArrayEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448156), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the server could not be run..
        /// </summary>
        public static string COE_ConnectionOpeningException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448186), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IBARD System.
        /// </summary>
        public static string CompanyName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448095), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        ///</summary>
        public static byte[] CredentialsEncryptionIV {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444947), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        ///</summary>
        public static byte[] CredentialsEncryptionKey {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444989), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User is not logged in..
        /// </summary>
        public static string CS_NotLoggedIn {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448077), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot add a virtual directory element..
        /// </summary>
        public static string DE_CannotAddElement {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448118), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t determine directory with file passed as a parameter..
        /// </summary>
        public static string DE_DirectoryFromFile {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448028), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to localPath is empty!.
        /// </summary>
        public static string DE_LocalPathEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448059), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error:.
        /// </summary>
        public static string E_Error {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448035), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language version has expired..
        /// </summary>
        public static string EC_ClientLangVersionExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447965), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The given language of the client does not exist..
        /// </summary>
        public static string EC_ClientLangVersionNotExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447987), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The given version of the client does not exist..
        /// </summary>
        public static string EC_ClientVersionNotExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447895), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not all translations found for selected version of ibard client application..
        /// </summary>
        public static string EC_LackOfTranslation {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447927), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrectly submitted input operation parameters..
        /// </summary>
        public static string EX_IncorrectInputParameters {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447826), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User session has been forcibly closed..
        /// </summary>
        public static string EX_SessionForciblyClosed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447856), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concurrent session limit exceeded..
        /// </summary>
        public static string EX_SessionLimitExceeded {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448787), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error occured while connecting to the server..
        /// </summary>
        public static string EX_UnknownErrorMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448829), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access to the &quot;{0}&quot; file is denied..
        /// </summary>
        public static string FADE_FileAccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448734), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You do not have the permissions to perform this operation..
        /// </summary>
        public static string FADE_FunctionAccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448762), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File/folder &quot;{0}&quot; already exists..
        /// </summary>
        public static string FAEE_FileAlreadyExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448666), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder id was not specified..
        /// </summary>
        public static string FAW_FidNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448647), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id of the file in download progress list was not sepecified..
        /// </summary>
        public static string FAW_RaNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448685), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id of the file in upload progress list was not sepecified..
        /// </summary>
        public static string FAW_WaNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448586), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access denied..
        /// </summary>
        public static string FE_AccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448627), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation failed because disk space quota exceeded..
        /// </summary>
        public static string FE_AccountQuotaExceeded {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448613), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unknown error occurred..
        /// </summary>
        public static string FE_Default {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448519), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred..
        /// </summary>
        public static string FE_Error {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448564), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The &quot;{0}&quot; file or directory cannot be found..
        /// </summary>
        public static string FE_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448551), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name is not valid..
        /// </summary>
        public static string FE_InvalidFileName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448457), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disk path is incorrect..
        /// </summary>
        public static string FE_InvalidPath {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448502), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent folder &quot;{0}&quot; from the &quot;{1}&quot; path can&apos;t be found..
        /// </summary>
        public static string FE_ParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448411), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File path is too long (path cannot be longer than 3000 chars, filename not longer than 260 chars)..
        /// </summary>
        public static string FE_PathTooLong {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448387), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User &quot;{0}&quot; has not been found in the USERS table..
        /// </summary>
        public static string FE_UserNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448436), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading {0} file.
        /// </summary>
        public static string FEM_TaskDownload {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448350), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executing {0} file locally.
        /// </summary>
        public static string FEM_TaskExecuteLocally {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448321), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File &quot;{0}&quot; not found..
        /// </summary>
        public static string FNFOSE_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448354), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to "files" collection cannot be empty when calling AddFilesRQ method..
        /// </summary>
        public static string FSC_FilesEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443144), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Root container for virtual directory could not be located..
        /// </summary>
        public static string FSC_RootNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443197), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t determine file on the basis of name of the file containing list of files..
        /// </summary>
        public static string FSE_FileFromFolder {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443172), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploaded string to long to be transmited correctly. Maximum increment:{0}, string length:{1}.
        /// </summary>
        public static string FSE_OverflowException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443085), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action is not supported..
        /// </summary>
        public static string FSM_ActionNotSupported {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443113), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot add a virtual directory file..
        /// </summary>
        public static string FSM_CannotAddFile {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443018), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot overwrite local folder with cloud file..
        /// </summary>
        public static string FSM_CannotOverwriteFolder {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443058), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot restart queue item. Discarding item..
        /// </summary>
        public static string FSM_CannotRestartTransfer {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442962), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot synchronize one of the promoted records..
        /// </summary>
        public static string FSM_CannotSynchronize {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442994), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename is empty!.
        /// </summary>
        public static string FSM_CurrentFileNameEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442910), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local file already exists..
        /// </summary>
        public static string FSM_FileExistsOnLocalFS {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442937), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot start file transfer. File not found..
        /// </summary>
        public static string FSM_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442843), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t move object to itself..
        /// </summary>
        public static string FSM_MovingToItself {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442818), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t move file from your to other&apos;s share.
        ///Use standard &quot;Move&quot; command..
        /// </summary>
        public static string FSM_MovingToOthersSharedDirectory {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442859), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t move object to it&apos;s subdirectory..
        /// </summary>
        public static string FSM_MovingToSubdirectory {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442755), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot overwrite local file with directory..
        /// </summary>
        public static string FSM_OverwritngIncompatibleElement {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442786), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent folder for downloaded file not found..
        /// </summary>
        public static string FSM_ParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442746), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent folder of the file Id={0} cannot be determined. This file will be removed from the transfer queue..
        /// </summary>
        public static string FSM_ParentNotFoundException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442723), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent folder of the file id={0} (remote Id={1}) can not be found..
        /// </summary>
        public static string FSM_ParentNotFoundException2 {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443649), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t find the file on remote disk..
        /// </summary>
        public static string FSM_RemotePath {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443684), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source parent folder could not be found..
        /// </summary>
        public static string FSM_SourceParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443593), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported transfer action..
        /// </summary>
        public static string FSM_UnsupportedTransferAction {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443624), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot reassign id&apos;s. Source id is different than target id..
        /// </summary>
        public static string FW_CannotReassignId {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443532), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File cannot be found..
        /// </summary>
        public static string FW_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443562), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovered file id could not be determined..
        /// </summary>
        public static string FW_IdNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443484), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot recover file. File is different type than the one contained in the file status change notification..
        /// </summary>
        public static string FW_IncompatibileType {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443460), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovered file parent id could not be determined..
        /// </summary>
        public static string FW_ParentNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443491), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Given parameter is not one of the valid values of RecoveryState type..
        /// </summary>
        public static string FW_UnknownRecoveryState {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443407), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Given parameter is not one of the valid values of ExecutionStatus type..
        /// </summary>
        public static string FW_UnknownStatus {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443433), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GetAllDeletedResponse must contain either Files, Folders or both. Internal compontent error..
        /// </summary>
        public static string GADRW_ResponsePartsMissing {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443344), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer termination..
        /// </summary>
        public static string ICRM_Termination {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443377), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Code:{0}) Unable to communicate with the IBardCore service..
        /// </summary>
        public static string IE_BasicMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443288), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal Error.
        /// </summary>
        public static string IE_InternalError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443266), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes:.
        /// </summary>
        public static string L_Notes {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443317), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thread Exception.
        /// </summary>
        public static string L_ThreadException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443303), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception.
        /// </summary>
        public static string L_Type {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443215), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception.ToString().
        /// </summary>
        public static string L_TypeToString {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443256), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unhandled Exception.
        /// </summary>
        public static string L_UnhandledException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443245), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unhandled Exception..
        /// </summary>
        public static string L_UnhandledException2 {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442120), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account expired.
        /// </summary>
        public static string LOE_AccountExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442164), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account not activated..
        /// </summary>
        public static string LOE_AccountNotActivated {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442077), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account not found..
        /// </summary>
        public static string LOE_AccountNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442111), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login failed..
        /// </summary>
        public static string LOE_Default {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442085), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect login or password..
        /// </summary>
        public static string LOE_IncorectLoginOrPassword {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441995), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect login..
        /// </summary>
        public static string LOE_IncorrectLogin {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442025), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect password..
        /// </summary>
        public static string LOE_IncorrectPassword {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441942), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect sid..
        /// </summary>
        public static string LOE_IncorrectSid {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441970), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid session..
        /// </summary>
        public static string LOE_InvalidSession {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441957), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User has not accepted the license agreement..
        /// </summary>
        public static string LOE_LicenceNotAccepted {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441858), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login error..
        /// </summary>
        public static string LOE_LogOnError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441903), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accounts using passed Client identifier (sid) are already registered..
        /// </summary>
        public static string LOE_SidAlreadyRegistered {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441808), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The allowable number of accounts using a given Client identifier (sid) has been exceeded..
        /// </summary>
        public static string LOE_SidNumberExceed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441843), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving data..
        /// </summary>
        public static string NFSM_StartMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441753), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Should local file &quot;{0}&quot; be imported to this server?.
        /// </summary>
        public static string NFSM_SynchImportQuestion {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441729), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ibard System.
        /// </summary>
        public static string OldCompanyName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441760), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation not allowed in current application state..
        /// </summary>
        public static string ONAE_OperationNotAllowedException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441685), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error connecting to the client..
        /// </summary>
        public static string PCL_Exception {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441709), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IBARD-2010.
        /// </summary>
        public static string PS_PipeServerName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442641), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pipe server for Task Tray was started..
        /// </summary>
        public static string PS_PipeServerStarted {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442681), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pipe server has been stopped..
        /// </summary>
        public static string PS_PipeServerStopped {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442660), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry transfer..
        /// </summary>
        public static string QPFD_Retry {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442563), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New file transfer..
        /// </summary>
        public static string QPFD_Transfer {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442608), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        ///</summary>
        public static byte[] QueueJournalEncryptionIV {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444892), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        ///</summary>
        public static byte[] QueueJournalEncryptionKey {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444927), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User authentication error..
        /// </summary>
        public static string RAE_AuthenticationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442596), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User authorization error..
        /// </summary>
        public static string RAE_AuthorizationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442554), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concurrent sharing and synchronization detected..
        /// </summary>
        public static string RCSSE_ConcurrentSharingAndSynchronizationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442459), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown file id (source file could not be found)..
        /// </summary>
        public static string RHF_UnknownId {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442464), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-negative value expected. Got: {0} instead..
        /// </summary>
        public static string RSPIVRE_NonnegativeValueExpected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442388), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid value received in RSync protocol. Got: {0}..
        /// </summary>
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442415), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal server error..
        /// </summary>
        public static string RSSIE_RSyncServerInternalError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442367), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to iBard system.
        /// </summary>
        public static string Scheduler_alert {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442256), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Share id was not specified..
        /// </summary>
        public static string SFW_ShareIdNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442298), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the application lost..
        /// </summary>
        public static string SIDTT_ConnectionLost {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442276), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client disconnected from server. Please restart the application..
        /// </summary>
        public static string SIP_ClientDisconnected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442179), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pipe request processing failed..
        /// </summary>
        public static string SIP_RequestProcessingFailed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442220), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsupported status for translation - there is no translation for this type of status..
        /// </summary>
        public static string TQTS_InvalidStatus {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445186), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specified Id corresponds to file, not folder as expected..
        /// </summary>
        public static string UITT_IsFolderException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445227), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename is empty!.
        /// </summary>
        public static string UITT_RemotePathException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445140), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to "Tasks" list cannot be empty..
        /// </summary>
        public static string UITT_TasksException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445175), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My shared items.
        /// </summary>
        public static string VD_MySharedFilesDirName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445085), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shared with me.
        /// </summary>
        public static string VD_OthersSharedFilesDirName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445119), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Root.
        /// </summary>
        public static string VD_Root {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445021), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to determine status of the file in local file system..
        /// </summary>
        public static string VD_StatusException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445007), resourceCulture);
            }
        }
    }
}
