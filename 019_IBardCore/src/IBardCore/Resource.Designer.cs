using System;
using System.ComponentModel;
using System.Resources;
using System.Text;

namespace IBardCore
{
    public class Resource
    {
        static Resource()
        {
            var manager = global::Utils.Translation.TranslationManager.Instance;
            var provider = manager.TranslationProvider;

            provider.AddManager(global::Utils.Translation.TranslationProviderLanguage.Pl,
                new ResourceManager(typeof(ResourcePl)));

            provider.AddManager(global::Utils.Translation.TranslationProviderLanguage.En,
                new ResourceManager(typeof(ResourceEn)));

            provider.AddManager(global::Utils.Translation.TranslationProviderLanguage.Fr,
                new ResourceManager(typeof(ResourceFr)));

            provider.AddManager(global::Utils.Translation.TranslationProviderLanguage.De,
                new ResourceManager(typeof(ResourceDe)));
        }
        
        /// <summary>
        /// Your account has expired. Contact the server administrator for more information.
        /// </summary>
        public static string AEE_AccountExpired
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448282)); }
        }
        /// <summary>
        /// Scheduled synchronization every {0} minutes.
        /// </summary>
        public static string BS_Interval
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448259)); }
        }
        /// <summary>
        /// Requested operation requires Internet connection.
        /// </summary>
        public static string CE_ConnectionError
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448305)); }
        }
        /// <summary>
        /// Last operation resulted in error: {0} {1}.
        /// </summary>
        public static string CE_ErrorCode
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448222)); }
        }
        /// <summary>
        /// Setup client connection parameters in Tools > Settings window.
        /// </summary>
        public static string CE_NotConnected
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448205)); }
        }
        /// <summary>
        /// Connection with server lost.
        /// </summary>
        public static string CLE_ConnectionLost
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448247)); }
        }
        /// <summary>
        /// CustomMergeIdPath array is empty.
        /// </summary>
        public static string CMIP_PathArrayEmpty
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448156)); }
        }
        /// <summary>
        /// Connection opening error.
        /// </summary>
        public static string COE_ConnectionOpeningException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448186)); }
        }
        public static string CompanyName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448095)); }
        }
        public static byte[] CredentialsEncryptionIV
        {
            get { return ResourcePl.CredentialsEncryptionIV; }
        }
        public static byte[] CredentialsEncryptionKey
        {
            get { return ResourcePl.CredentialsEncryptionKey; }
        }
        /// <summary>
        /// No session.
        /// </summary>
        public static string CS_NotLoggedIn
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448077)); }
        }
        /// <summary>
        /// Unable to create new element to synchronization queue. 
        /// </summary>
        public static string DE_CannotAddElement
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448118)); }
        }
        /// <summary>
        /// Cannot create directory from file path.
        /// </summary>
        public static string DE_DirectoryFromFile
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448028)); }
        }
        /// <summary>
        /// Provided local path is empty.
        /// </summary>
        public static string DE_LocalPathEmpty
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448059)); }
        }
        /// <summary>
        /// Error.
        /// </summary>
        public static string E_Error
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448035)); }
        }
        /// <summary>
        /// Your translation has expired, using English version instead.
        /// </summary>
        public static string EC_ClientLangVersionExpired
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447965)); }
        }
        /// <summary>
        /// Client version related to your interface language doesn't exist.
        /// </summary>
        public static string EC_ClientLangVersionNotExists
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447987)); }
        }
        /// <summary>
        /// Client software doesn't have version set.
        /// </summary>
        public static string EC_ClientVersionNotExists
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447895)); }
        }
        /// <summary>
        /// Translation not found.
        /// </summary>
        public static string EC_LackOfTranslation
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447927)); }
        }
        /// <summary>
        /// Invalid parameters error.
        /// </summary>
        public static string EX_IncorrectInputParameters
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447826)); }
        }
        /// <summary>
        /// Session forcibly closed.
        /// </summary>
        public static string EX_SessionForciblyClosed
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627447856)); }
        }
        /// <summary>
        /// Active session limit exceeded.
        /// </summary>
        public static string EX_SessionLimitExceeded
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448787)); }
        }
        /// <summary>
        /// Unknown error.
        /// </summary>
        public static string EX_UnknownErrorMessage
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448829)); }
        }
        /// <summary>
        /// Unable to access file {0}.
        /// </summary>
        public static string FADE_FileAccessDenied
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448734)); }
        }
        /// <summary>
        /// Requested function is not available to your account.
        /// </summary>
        public static string FADE_FunctionAccessDenied
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448762)); }
        }
        /// <summary>
        /// File already exists.
        /// </summary>
        public static string FAEE_FileAlreadyExists
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448666)); }
        }
        /// <summary>
        /// FID is not specified.
        /// </summary>
        public static string FAW_FidNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448647)); }
        }
        /// <summary>
        /// RA value is not specified.
        /// </summary>
        public static string FAW_RaNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448685)); }
        }
        /// <summary>
        /// WA value is not specified.
        /// </summary>
        public static string FAW_WaNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448586)); }
        }
        /// <summary>
        /// Company account doesn't grant you file access permission.
        /// </summary>
        public static string FE_AccessDenied
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448627)); }
        }
        /// <summary>
        /// Account quota exceeded.
        /// </summary>
        public static string FE_AccountQuotaExceeded
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448613)); }
        }
        /// <summary>
        /// File service error.
        /// </summary>
        public static string FE_Default
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448519)); }
        }
        /// <summary>
        /// File transfer error.
        /// </summary>
        public static string FE_Error
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448564)); }
        }
        /// <summary>
        /// File not found. File may have be deleted by another user.
        /// </summary>
        public static string FE_FileNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448551)); }
        }
        /// <summary>
        /// Invalid file name or file too large.
        /// </summary>
        public static string FE_InvalidFileName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448457)); }
        }
        /// <summary>
        /// Invalid file path.
        /// </summary>
        public static string FE_InvalidPath
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448502)); }
        }
        /// <summary>
        /// Parent folder may have be deleted by another user.
        /// </summary>
        public static string FE_ParentNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448411)); }
        }
        /// <summary>
        /// Path too long.
        /// </summary>
        public static string FE_PathTooLong
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448387)); }
        }
        /// <summary>
        /// User not found.
        /// </summary>
        public static string FE_UserNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448436)); }
        }
        /// <summary>
        /// Incompatible elements encountered. Cannot engage Download operation for element marked to be Removed.
        /// </summary>
        public static string FEM_TaskDownload
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448350)); }
        }
        /// <summary>
        /// Incompatible elements encountered. File marked to be added locally cannot overwrite non-existing remote element.
        /// </summary>
        public static string FEM_TaskExecuteLocally
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448321)); }
        }
        /// <summary>
        /// File not found.
        /// </summary>
        public static string FNFOSE_FileNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627448354)); }
        }
        /// <summary>
        /// Files collectiona are empty.
        /// </summary>
        public static string FSC_FilesEmpty
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443144)); }
        }
        /// <summary>
        /// Root object couldn't be found.
        /// </summary>
        public static string FSC_RootNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443197)); }
        }
        /// <summary>
        /// Cannot create file from folder.
        /// </summary>
        public static string FSE_FileFromFolder
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443172)); }
        }
        /// <summary>
        /// File is too large.
        /// </summary>
        public static string FSE_OverflowException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443085)); }
        }
        /// <summary>
        /// This action is not supported.
        /// </summary>
        public static string FSM_ActionNotSupported
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443113)); }
        }
        /// <summary>
        /// Cannot add element with non-empty file identificator.
        /// </summary>
        public static string FSM_CannotAddFile
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443018)); }
        }
        /// <summary>
        /// Cannot overwrite folder with different content with file of the same name.
        /// </summary>
        public static string FSM_CannotOverwriteFolder
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443058)); }
        }
        /// <summary>
        /// Cannot restart not interrupted transfer.
        /// </summary>
        public static string FSM_CannotRestartTransfer
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442962)); }
        }
        /// <summary>
        /// Cannot execute synchronization algorithm.
        /// </summary>
        public static string FSM_CannotSynchronize
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442994)); }
        }
        /// <summary>
        /// CurrentFileName is empty.
        /// </summary>
        public static string FSM_CurrentFileNameEmpty
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442910)); }
        }
        /// <summary>
        /// You cannot add file with None recovery state. File already exists locally: {0}.
        /// </summary>
        public static string FSM_FileExistsOnLocalFS
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442937)); }
        }
        /// <summary>
        /// File not found.
        /// </summary>
        public static string FSM_FileNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442843)); }
        }
        /// <summary>
        /// Cannot move element to itself.
        /// </summary>
        public static string FSM_MovingToItself
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442818)); }
        }
        /// <summary>
        /// Cannot move element to directory shared by other user.
        /// </summary>
        public static string FSM_MovingToOthersSharedDirectory
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442859)); }
        }
        /// <summary>
        /// Cannot move element to its subdirectory.
        /// </summary>
        public static string FSM_MovingToSubdirectory
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442755)); }
        }
        /// <summary>
        /// Cannot overwrite incompatible element type.
        /// </summary>
        public static string FSM_OverwritngIncompatibleElement
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442786)); }
        }
        /// <summary>
        /// Parent element info not found.
        /// </summary>
        public static string FSM_ParentNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442746)); }
        }
        /// <summary>
        /// ParentRootStackTrace is empty.
        /// </summary>
        public static string FSM_ParentNotFoundException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442723)); }
        }
        /// <summary>
        /// Parent collection is empty.
        /// </summary>
        public static string FSM_ParentNotFoundException2
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443649)); }
        }
        /// <summary>
        /// Remote path: {0}.
        /// </summary>
        public static string FSM_RemotePath
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443684)); }
        }
        /// <summary>
        /// File's collection is empty.
        /// </summary>
        public static string FSM_SourceParentNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443593)); }
        }
        /// <summary>
        /// Unsupported file transfer operation.
        /// </summary>
        public static string FSM_UnsupportedTransferAction
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443624)); }
        }
        /// <summary>
        /// Cannot assign other ID. Id already specified.
        /// </summary>
        public static string FW_CannotReassignId
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443532)); }
        }
        /// <summary>
        /// File not found.
        /// </summary>
        public static string FW_FileNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443562)); }
        }
        /// <summary>
        /// ID is not specified.
        /// </summary>
        public static string FW_IdNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443484)); }
        }
        /// <summary>
        /// Cannot change Type property from file to folder or vice versa
        /// </summary>
        public static string FW_IncompatibileType
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443460)); }
        }
        /// <summary>
        /// ParentId property is not specified.
        /// </summary>
        public static string FW_ParentNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443491)); }
        }
        /// <summary>
        /// Unknown recovery state.
        /// </summary>
        public static string FW_UnknownRecoveryState
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443407)); }
        }
        /// <summary>
        /// Unknown status of checked element.
        /// </summary>
        public static string FW_UnknownStatus
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443433)); }
        }
        /// <summary>
        /// To update file attributes it is necessary to provide ra, wa, fid, parentfid values.
        /// </summary>
        public static string GADRW_ResponsePartsMissing
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443344)); }
        }
        /// <summary>
        /// Application has been terminated due to an unhandled error. Terminate application?
        /// </summary>
        public static string ICRM_Termination
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443377)); }
        }
        /// <summary>
        ///  Code {0}, Message {1} 
        ///  InnerException {2}.
        /// </summary>
        public static string IE_BasicMessage
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443288)); }
        }
        /// <summary>
        /// Internal error.
        /// </summary>
        public static string IE_InternalError
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443266)); }
        }
        /// <summary>
        /// Notes:.
        /// </summary>
        public static string L_Notes
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443317)); }
        }
        /// <summary>
        /// Thread Exception.
        /// </summary>
        public static string L_ThreadException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443303)); }
        }
        /// <summary>
        ///  Type: {0}.
        /// </summary>
        public static string L_Type
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443215)); }
        }
        /// <summary>
        /// Application type: {0}
        ///  IsTerminating: {1}
        ///  Member.Cursor: {2}
        ///  Source: {3}
        ///  Data: {4}.
        /// </summary>
        public static string L_TypeToString
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443256)); }
        }
        /// <summary>
        /// Unhandled Exception.
        /// </summary>
        public static string L_UnhandledException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627443245)); }
        }
        /// <summary>
        /// Unhandled Exception:.
        /// </summary>
        public static string L_UnhandledException2
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442120)); }
        }
        /// <summary>
        /// Account has expired.
        /// </summary>
        public static string LOE_AccountExpired
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442164)); }
        }
        /// <summary>
        /// Account is not activated.
        /// </summary>
        public static string LOE_AccountNotActivated
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442077)); }
        }
        /// <summary>
        /// Account not found.
        /// </summary>
        public static string LOE_AccountNotFound
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442111)); }
        }
        /// <summary>
        /// Sign in error.
        /// </summary>
        public static string LOE_Default
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442085)); }
        }
        /// <summary>
        /// Incorrect login and password.
        /// </summary>
        public static string LOE_IncorectLoginOrPassword
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441995)); }
        }
        /// <summary>
        /// Incorrect login.
        /// </summary>
        public static string LOE_IncorrectLogin
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442025)); }
        }
        /// <summary>
        /// Incorrect password.
        /// </summary>
        public static string LOE_IncorrectPassword
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441942)); }
        }
        /// <summary>
        /// Client version incompatibility.
        /// </summary>
        public static string LOE_IncorrectSid
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441970)); }
        }
        /// <summary>
        /// Invalid session.
        /// </summary>
        public static string LOE_InvalidSession
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441957)); }
        }
        /// <summary>
        /// You cannot log on until you agree with End User License Agreement. Login to Bard Desk with your web browser to review and accept required documents.
        /// </summary>
        public static string LOE_LicenceNotAccepted
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441858)); }
        }
        /// <summary>
        /// Sign in error.
        /// </summary>
        public static string LOE_LogOnError
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441903)); }
        }
        /// <summary>
        /// This SID has already been registered.
        /// </summary>
        public static string LOE_SidAlreadyRegistered
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441808)); }
        }
        /// <summary>
        /// The number of registered SID(s) has been exceeded.
        /// </summary>
        public static string LOE_SidNumberExceed
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441843)); }
        }
        /// <summary>
        /// Your file system hasn't been synchronized since version 1.1.0. After the first synchronization requested you will not be able to use synchronization with older versions of Bard Desk. Do you want to proceed?
        /// </summary>
        public static string NFSM_StartMessage
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441753)); }
        }
        /// <summary>
        /// This file was synchronized earlier. Do you want to perform full synchronization? This operation may last a long time.
        /// </summary>
        public static string NFSM_SynchImportQuestion
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441729)); }
        }
        public static string OldCompanyName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441760)); }
        }
        /// <summary>
        /// No such operation type.
        /// </summary>
        public static string ONAE_OperationNotAllowedException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441685)); }
        }
        /// <summary>
        /// PlainCryptoKeyAttribute should not be null attribute! Exception.
        /// </summary>
        public static string PCL_Exception
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627441709)); }
        }
        /// <summary>
        /// bardDeskService.
        /// </summary>
        public static string PS_PipeServerName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442641)); }
        }
        /// <summary>
        /// Pipe server: started...
        /// </summary>
        public static string PS_PipeServerStarted
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442681)); }
        }
        /// <summary>
        /// Pipe server: stopped.
        /// </summary>
        public static string PS_PipeServerStopped
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442660)); }
        }
        /// <summary>
        /// Restart queue elements transfer with errors.
        /// </summary>
        public static string QPFD_Retry
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442563)); }
        }
        /// <summary>
        /// Synchronize with remote file system.
        /// </summary>
        public static string QPFD_Transfer
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442608)); }
        }
        public static byte[] QueueJournalEncryptionIV
        {
            get { return ResourcePl.QueueJournalEncryptionIV; }
        }
        public static byte[] QueueJournalEncryptionKey
        {
            get { return ResourcePl.QueueJournalEncryptionKey; }
        }
        /// <summary>
        /// Authentication with Bard Desk proxy failed!
        /// </summary>
        public static string RAE_AuthenticationException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442596)); }
        }
        /// <summary>
        /// Application doesn't have permission to connect with Bard Desk proxy!
        /// </summary>
        public static string RAE_AuthorizationException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442554)); }
        }
        /// <summary>
        /// Concurrent file sharing and synchronization is not supported. Abort synced file sharing operation.
        /// </summary>
        public static string RCSSE_ConcurrentSharingAndSynchronizationException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442459)); }
        }
        /// <summary>
        /// Client sent unknown Id. Cannot proceed with synchronization.
        /// </summary>
        public static string RHF_UnknownId
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442464)); }
        }
        /// <summary>
        /// Non-negative value expected
        /// </summary>
        public static string RSPIVRE_NonnegativeValueExpected
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442388)); }
        }
        /// <summary>
        /// RSyncProtocol Invalid value received
        /// </summary>
        public static string RSPIVRE_RSyncProtocolInvalidValueReceived
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442415)); }
        }
        /// <summary>
        /// Internal server exception
        /// </summary>
        public static string RSSIE_RSyncServerInternalError
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442367)); }
        }
        public static string Scheduler_alert
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442256)); }
        }
        /// <summary>
        /// FID or CID is not specified.
        /// </summary>
        public static string SFW_ShareIdNotSpecified
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442298)); }
        }
        /// <summary>
        /// Connection with server lost.
        /// </summary>
        public static string SIDTT_ConnectionLost
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442276)); }
        }
        /// <summary>
        /// Lost communication with client.
        /// </summary>
        public static string SIP_ClientDisconnected
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442179)); }
        }
        /// <summary>
        /// Processing server request has failed.
        /// </summary>
        public static string SIP_RequestProcessingFailed
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627442220)); }
        }
        /// <summary>
        /// You can set status only to Inactive, Completed or Error values.
        /// </summary>
        public static string TQTS_InvalidStatus
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445186)); }
        }
        /// <summary>
        /// You have to pass a file path not a directory path, please!
        /// </summary>
        public static string UITT_IsFolderException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445227)); }
        }
        /// <summary>
        /// Remote path cannot be empty.
        /// </summary>
        public static string UITT_RemotePathException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445140)); }
        }
        /// <summary>
        /// Tasks cannot be empty string or null value.
        /// </summary>
        public static string UITT_TasksException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445175)); }
        }
        /// <summary>
        /// Shared files directory.
        /// </summary>
        public static string VD_MySharedFilesDirName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445085)); }
        }
        /// <summary>
        /// Other user's shared files.
        /// </summary>
        public static string VD_OthersSharedFilesDirName
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445119)); }
        }
        /// <summary>
        /// Local System.
        /// </summary>
        public static string VD_Root
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445021)); }
        }
        /// <summary>
        /// Path status can only be Virutal or Synchronized.
        /// </summary>
        public static string VD_StatusException
        {
            get { return global::Utils.Translation.TranslationManager.GetString(StringResolver.GetString(627445007)); }
        }
    }
}
