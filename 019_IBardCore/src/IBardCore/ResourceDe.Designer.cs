#pragma warning disable 1591

namespace IBardCore {
    
    
    /// <summary>
    ///   Klasa zasobu wymagająca silnego typowania do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą klasy StronglyTypedResourceBuilder
    // klasy za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie uruchom narzędzie Visual Studio.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class ResourceDe {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceDe() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringResolver.GetString(627445044), typeof(ResourceDe).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastępuje właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy zasobu wymagającą silnego typowania.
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
        
        public static string AEE_AccountExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448282), resourceCulture);
            }
        }
        
        public static string BS_Interval {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448259), resourceCulture);
            }
        }
        
        public static string CE_ConnectionError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448305), resourceCulture);
            }
        }
        
        public static string CE_ErrorCode {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448222), resourceCulture);
            }
        }
        
        public static string CE_NotConnected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448205), resourceCulture);
            }
        }
        
        public static string CLE_ConnectionLost {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448247), resourceCulture);
            }
        }
        
        public static string CMIP_PathArrayEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448156), resourceCulture);
            }
        }
        
        public static string COE_ConnectionOpeningException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448186), resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448095), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany obiekt związany typu System.Byte[].
        /// </summary>
        public static byte[] CredentialsEncryptionIV {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444947), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany obiekt związany typu System.Byte[].
        /// </summary>
        public static byte[] CredentialsEncryptionKey {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444989), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string CS_NotLoggedIn {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448077), resourceCulture);
            }
        }
        
        public static string DE_CannotAddElement {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448118), resourceCulture);
            }
        }
        
        public static string DE_DirectoryFromFile {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448028), resourceCulture);
            }
        }
        
        public static string DE_LocalPathEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448059), resourceCulture);
            }
        }
        
        public static string E_Error {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448035), resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447965), resourceCulture);
            }
        }
        
        public static string EC_ClientLangVersionNotExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447987), resourceCulture);
            }
        }
        
        public static string EC_ClientVersionNotExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447895), resourceCulture);
            }
        }
        
        public static string EC_LackOfTranslation {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447927), resourceCulture);
            }
        }
        
        public static string EX_IncorrectInputParameters {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447826), resourceCulture);
            }
        }
        
        public static string EX_SessionForciblyClosed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627447856), resourceCulture);
            }
        }
        
        public static string EX_SessionLimitExceeded {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448787), resourceCulture);
            }
        }
        
        public static string EX_UnknownErrorMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448829), resourceCulture);
            }
        }
        
        public static string FADE_FileAccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448734), resourceCulture);
            }
        }
        
        public static string FADE_FunctionAccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448762), resourceCulture);
            }
        }
        
        public static string FAEE_FileAlreadyExists {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448666), resourceCulture);
            }
        }
        
        public static string FAW_FidNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448647), resourceCulture);
            }
        }
        
        public static string FAW_RaNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448685), resourceCulture);
            }
        }
        
        public static string FAW_WaNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448586), resourceCulture);
            }
        }
        
        public static string FE_AccessDenied {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448627), resourceCulture);
            }
        }
        
        public static string FE_AccountQuotaExceeded {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448613), resourceCulture);
            }
        }
        
        public static string FE_Default {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448519), resourceCulture);
            }
        }
        
        public static string FE_Error {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448564), resourceCulture);
            }
        }
        
        public static string FE_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448551), resourceCulture);
            }
        }
        
        public static string FE_InvalidFileName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448457), resourceCulture);
            }
        }
        
        public static string FE_InvalidPath {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448502), resourceCulture);
            }
        }
        
        public static string FE_ParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448411), resourceCulture);
            }
        }
        
        public static string FE_PathTooLong {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448387), resourceCulture);
            }
        }
        
        public static string FE_UserNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448436), resourceCulture);
            }
        }
        
        public static string FEM_TaskDownload {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448350), resourceCulture);
            }
        }
        
        public static string FEM_TaskExecuteLocally {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448321), resourceCulture);
            }
        }
        
        public static string FNFOSE_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627448354), resourceCulture);
            }
        }
        
        public static string FSC_FilesEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443144), resourceCulture);
            }
        }
        
        public static string FSC_RootNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443197), resourceCulture);
            }
        }
        
        public static string FSE_FileFromFolder {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443172), resourceCulture);
            }
        }
        
        public static string FSE_OverflowException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443085), resourceCulture);
            }
        }
        
        public static string FSM_ActionNotSupported {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443113), resourceCulture);
            }
        }
        
        public static string FSM_CannotAddFile {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443018), resourceCulture);
            }
        }
        
        public static string FSM_CannotOverwriteFolder {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443058), resourceCulture);
            }
        }
        
        public static string FSM_CannotRestartTransfer {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442962), resourceCulture);
            }
        }
        
        public static string FSM_CannotSynchronize {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442994), resourceCulture);
            }
        }
        
        public static string FSM_CurrentFileNameEmpty {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442910), resourceCulture);
            }
        }
        
        public static string FSM_FileExistsOnLocalFS {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442937), resourceCulture);
            }
        }
        
        public static string FSM_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442843), resourceCulture);
            }
        }
        
        public static string FSM_MovingToItself {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442818), resourceCulture);
            }
        }
        
        public static string FSM_MovingToOthersSharedDirectory {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442859), resourceCulture);
            }
        }
        
        public static string FSM_MovingToSubdirectory {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442755), resourceCulture);
            }
        }
        
        public static string FSM_OverwritngIncompatibleElement {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442786), resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442746), resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFoundException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442723), resourceCulture);
            }
        }
        
        public static string FSM_ParentNotFoundException2 {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443649), resourceCulture);
            }
        }
        
        public static string FSM_RemotePath {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443684), resourceCulture);
            }
        }
        
        public static string FSM_SourceParentNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443593), resourceCulture);
            }
        }
        
        public static string FSM_UnsupportedTransferAction {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443624), resourceCulture);
            }
        }
        
        public static string FW_CannotReassignId {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443532), resourceCulture);
            }
        }
        
        public static string FW_FileNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443562), resourceCulture);
            }
        }
        
        public static string FW_IdNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443484), resourceCulture);
            }
        }
        
        public static string FW_IncompatibileType {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443460), resourceCulture);
            }
        }
        
        public static string FW_ParentNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443491), resourceCulture);
            }
        }
        
        public static string FW_UnknownRecoveryState {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443407), resourceCulture);
            }
        }
        
        public static string FW_UnknownStatus {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443433), resourceCulture);
            }
        }
        
        public static string GADRW_ResponsePartsMissing {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443344), resourceCulture);
            }
        }
        
        public static string ICRM_Termination {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443377), resourceCulture);
            }
        }
        
        public static string IE_BasicMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443288), resourceCulture);
            }
        }
        
        public static string IE_InternalError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443266), resourceCulture);
            }
        }
        
        public static string L_Notes {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443317), resourceCulture);
            }
        }
        
        public static string L_ThreadException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443303), resourceCulture);
            }
        }
        
        public static string L_Type {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443215), resourceCulture);
            }
        }
        
        public static string L_TypeToString {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443256), resourceCulture);
            }
        }
        
        public static string L_UnhandledException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627443245), resourceCulture);
            }
        }
        
        public static string L_UnhandledException2 {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442120), resourceCulture);
            }
        }
        
        public static string LOE_AccountExpired {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442164), resourceCulture);
            }
        }
        
        public static string LOE_AccountNotActivated {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442077), resourceCulture);
            }
        }
        
        public static string LOE_AccountNotFound {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442111), resourceCulture);
            }
        }
        
        public static string LOE_Default {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442085), resourceCulture);
            }
        }
        
        public static string LOE_IncorectLoginOrPassword {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441995), resourceCulture);
            }
        }
        
        public static string LOE_IncorrectLogin {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442025), resourceCulture);
            }
        }
        
        public static string LOE_IncorrectPassword {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441942), resourceCulture);
            }
        }
        
        public static string LOE_IncorrectSid {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441970), resourceCulture);
            }
        }
        
        public static string LOE_InvalidSession {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441957), resourceCulture);
            }
        }
        
        public static string LOE_LicenceNotAccepted {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441858), resourceCulture);
            }
        }
        
        public static string LOE_LogOnError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441903), resourceCulture);
            }
        }
        
        public static string LOE_SidAlreadyRegistered {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441808), resourceCulture);
            }
        }
        
        public static string LOE_SidNumberExceed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441843), resourceCulture);
            }
        }
        
        public static string NFSM_StartMessage {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441753), resourceCulture);
            }
        }
        
        public static string NFSM_SynchImportQuestion {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441729), resourceCulture);
            }
        }
        
        public static string OldCompanyName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441760), resourceCulture);
            }
        }
        
        public static string ONAE_OperationNotAllowedException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441685), resourceCulture);
            }
        }
        
        public static string PCL_Exception {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627441709), resourceCulture);
            }
        }
        
        public static string PS_PipeServerName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442641), resourceCulture);
            }
        }
        
        public static string PS_PipeServerStarted {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442681), resourceCulture);
            }
        }
        
        public static string PS_PipeServerStopped {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442660), resourceCulture);
            }
        }
        
        public static string QPFD_Retry {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442563), resourceCulture);
            }
        }
        
        public static string QPFD_Transfer {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442608), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany obiekt związany typu System.Byte[].
        /// </summary>
        public static byte[] QueueJournalEncryptionIV {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444892), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany obiekt związany typu System.Byte[].
        /// </summary>
        public static byte[] QueueJournalEncryptionKey {
            get {
                object obj = ResourceManager.GetObject(StringResolver.GetString(627444927), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        public static string RAE_AuthenticationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442596), resourceCulture);
            }
        }
        
        public static string RAE_AuthorizationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442554), resourceCulture);
            }
        }
        
        public static string RCSSE_ConcurrentSharingAndSynchronizationException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442459), resourceCulture);
            }
        }
        
        public static string RHF_UnknownId {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442464), resourceCulture);
            }
        }
        
        public static string RSPIVRE_NonnegativeValueExpected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442388), resourceCulture);
            }
        }
        
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442415), resourceCulture);
            }
        }
        
        public static string RSSIE_RSyncServerInternalError {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442367), resourceCulture);
            }
        }
        
        public static string Scheduler_alert {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442256), resourceCulture);
            }
        }
        
        public static string SFW_ShareIdNotSpecified {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442298), resourceCulture);
            }
        }
        
        public static string SIDTT_ConnectionLost {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442276), resourceCulture);
            }
        }
        
        public static string SIP_ClientDisconnected {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442179), resourceCulture);
            }
        }
        
        public static string SIP_RequestProcessingFailed {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627442220), resourceCulture);
            }
        }
        
        public static string TQTS_InvalidStatus {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445186), resourceCulture);
            }
        }
        
        public static string UITT_IsFolderException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445227), resourceCulture);
            }
        }
        
        public static string UITT_RemotePathException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445140), resourceCulture);
            }
        }
        
        public static string UITT_TasksException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445175), resourceCulture);
            }
        }
        
        public static string VD_MySharedFilesDirName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445085), resourceCulture);
            }
        }
        
        public static string VD_OthersSharedFilesDirName {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445119), resourceCulture);
            }
        }
        
        public static string VD_Root {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445021), resourceCulture);
            }
        }
        
        public static string VD_StatusException {
            get {
                return ResourceManager.GetString(StringResolver.GetString(627445007), resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
