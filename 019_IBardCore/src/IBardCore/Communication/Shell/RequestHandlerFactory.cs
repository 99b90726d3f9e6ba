/*
 * Turns a one-byte request code, together with its pipe headers and client session, into a new
 * request-handler object. The factory is built once with the facades, the synchronization
 * database, the GUI dispatcher, the profile configuration and the logged-user context.
 * CreateHandler then gives each handler the header, the session and only the dependencies that
 * handler takes. Every call creates a new handler, so handlers share only these injected services.
 * An unknown code throws instead of returning null.
 */
using System;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.RequestHandlers;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell
{
    public class RequestHandlerFactory
    {
        /// <summary>
        /// These are set once in the constructor and shared by every handler the factory creates;
        /// m_guiDispather holds the guiProvider argument.
        /// </summary>
        readonly IUserActionsFacade m_userActionsFacade;
        readonly IUserQueriesFacade m_userQueriesFacade;
        readonly ITaskManagementFacade m_tasksFacade;
        readonly ISynchronizationDatabase m_synchronizationDB;
        readonly IGuiDispatcher m_guiDispather;
        readonly ProfileConfiguration m_profileConfiguration;
		readonly ILoggedUserContext m_loggedUserContext;

        /// <summary>
        /// Five dependencies are checked and throw ArgumentNullException when null;
        /// profileConfiguration and loggedUserContext are stored unchecked and reach the handlers
        /// as given.
        /// </summary>
        public RequestHandlerFactory(ITaskManagementFacade tasksFacade, IUserActionsFacade userActionsFacade,
                                     IUserQueriesFacade userQueriesFacade,
                                     ISynchronizationDatabase synchronizationDB, IGuiDispatcher guiProvider,
									 ProfileConfiguration profileConfiguration,ILoggedUserContext loggedUserContext)
        {
            if (tasksFacade == null) throw new ArgumentNullException("tasksFacade");
            if (userActionsFacade == null) throw new ArgumentNullException("userActionsFacade");
            if (userQueriesFacade == null) throw new ArgumentNullException("userQueriesFacade");
            if (guiProvider == null) throw new ArgumentNullException("guiProvider");
            if (synchronizationDB == null) throw new ArgumentNullException("synchronizationDB");

            m_tasksFacade = tasksFacade;
            m_userActionsFacade = userActionsFacade;
            m_userQueriesFacade = userQueriesFacade;
            m_guiDispather = guiProvider;
            m_synchronizationDB = synchronizationDB;
            this.m_profileConfiguration = profileConfiguration;
			this.m_loggedUserContext = loggedUserContext;
        }

        /// <summary>
        /// Case order does not matter, since each code maps to exactly one handler type. Defined
        /// codes run from 1 to 41, and 5, 6, 10, 14 and 39 are unassigned and fall to the default
        /// branch. Handlers take different dependencies: only code 15 gets the profile
        /// configuration, and only code 37 gets the task facade and the synchronization database.
        /// Adding a code therefore means matching that handler's constructor.
        /// </summary>
        internal PipeRequestHandlerBase CreateHandler(PipeHeaders header, byte c, PipeRequestContext clientSession)
        {
            switch (c)
            {
            case 1:
                // Code 1 takes no facade at all, only the header, the session and the user
                // context.
                return new GetRootHandler(header, clientSession, this.m_loggedUserContext);

            case 3:
                return new GetSubfoldersHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 4:
                return new GetFilesHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 2:
                return new HasSubfoldersHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 8:
                // The GUI dispatcher goes to codes 7, 8, 9, 18, 19, 21 and 22, and also to 38,
                // which takes it without any facade.
                return new DeleteFileHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 7:
                return new CopyToRemoteOperation(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 9:
                return new MoveItemHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 11:
                return new CreateFolderCommand(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 13:
                return new GetItemStatusByIdPathHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 15:
                return new GetItemStatusByLocalPathHandler(header, m_userQueriesFacade, clientSession, this.m_profileConfiguration, this.m_loggedUserContext);

            case 16:
                return new IsWritableRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 17:
                return new IsRestorableRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 18:
                return new RecoverItemsHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 19:
                return new ShowFileSharingGuiHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 21:
                return new ChunkTransferEndedMessageRequestHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 20:
                return new ObtainNamedReference(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 23:
                return new IsSharedRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 24:
                return new IsDamagedRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 41:
                return new ShellBrowsingStateChanged(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 34:
                return new IsUnderVersionControlRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 35:
                return new IsVersioningAvailableRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 25:
                return new ChunkReadCommand(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 12:
                return new InitChunkTransferHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 22:
                return new LocalFileAction(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 26:
                return new RenameItemHandler(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 27:
                return new GetEncryptionAlgorithmHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 28:
                return new SpecialFolderElementCheck(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 29:
                return new DownloadableElementCheck(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 30:
                return new ElementDescriptorHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 31:
                return new GetInternalIdPath(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 32:
                return new TwoWayStatusCheck(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 33:
                // Codes 33 and 36 take the action facade without the query facade.
                return new DoVersionControlOperationRequestHandler(header, m_userActionsFacade, clientSession, this.m_loggedUserContext);

            case 36:
                return new ShowPropertiesWidowHandler(header, m_userActionsFacade, clientSession, this.m_loggedUserContext);

            case 37:
                return new DisableBackupHandler(header, m_tasksFacade, m_synchronizationDB, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 38:
                return new GetGuiUserNameRequestHandler(header, m_guiDispather, clientSession, this.m_loggedUserContext);

            case 40:
                return new RefreshFolderRequestHandler(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            default:
                // The exception's string argument is the resource text with the code's decimal
                // value appended; for example, code 5 gives that text followed by 5.
                throw new ArgumentOutOfRangeException(Resource.RHF_UnknownId + c);
            }
        }
    }
}
