using System;
using IBardCore.Communication.Pipes;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// Builds the handler for one pipe request from its command byte. Each handler gets only the
    /// facades it uses, together with the header, the client session and the logged-user context.
    /// </summary>
    public class RequestHandlerFactory
    {
        readonly IUserActionsFacade m_userActionsFacade;
        readonly IUserQueriesFacade m_userQueriesFacade;
        readonly ITaskManagementFacade m_tasksFacade;
        readonly ISynchronizationDatabase m_synchronizationDB;
        readonly IGuiDispatcher m_guiDispather;
        readonly ProfileConfiguration m_profileConfiguration;
		readonly ILoggedUserContext m_loggedUserContext;

        public RequestHandlerFactory(ITaskManagementFacade tasksFacade, IUserActionsFacade userActionsFacade,
                                     IUserQueriesFacade userQueriesFacade,
                                     ISynchronizationDatabase synchronizationDB, IGuiDispatcher guiProvider,
									 ProfileConfiguration profileConfiguration,ILoggedUserContext loggedUserContext)
        {
            // The profile configuration and the logged-user context are not checked and may be
            // stored as null.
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
        /// The byte comes from the client. The order of the case labels has no effect, and some
        /// values, such as 5, 6, 10, 14 and 39, have no handler.
        /// </summary>
        internal PipeRequestHandlerBase CreateHandler(PipeHeaders header, byte c, PipeRequestContext clientSession)
        {
            switch (c)
            {
            // The handler for 1 gets no facade at all, only the header, the session and the user
            // context.
            case 1:
                return new PipeRequestHandler01(header, clientSession, this.m_loggedUserContext);

            case 3:
                return new PipeRequestHandler03(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 4:
                return new PipeRequestHandler04(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 2:
                return new PipeRequestHandler02(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 8:
                return new PipeRequestHandler08(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 7:
                return new PipeRequestHandler07(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 9:
                return new PipeRequestHandler09(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 11:
                return new PipeRequestHandler11(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 13:
                return new PipeRequestHandler13(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 15:
                // The handler for 15 is the only one that receives the profile configuration.
                return new PipeRequestHandler15(header, m_userQueriesFacade, clientSession, this.m_profileConfiguration, this.m_loggedUserContext);

            case 16:
                return new PipeRequestHandler16(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 17:
                return new PipeRequestHandler17(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 18:
                return new PipeRequestHandler18(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 19:
                return new PipeRequestHandler19(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 21:
                return new PipeRequestHandler21(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 20:
                return new PipeRequestHandler20(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 23:
                return new PipeRequestHandler23(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 24:
                return new PipeRequestHandler24(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 41:
                return new PipeRequestHandler41(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 34:
                return new PipeRequestHandler34(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 35:
                return new PipeRequestHandler35(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 25:
                return new PipeRequestHandler25(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 12:
                return new PipeRequestHandler12(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 22:
                return new PipeRequestHandler22(header, m_userActionsFacade, m_userQueriesFacade, clientSession, m_guiDispather, this.m_loggedUserContext);

            case 26:
                return new PipeRequestHandler26(header, m_userActionsFacade, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 27:
                return new PipeRequestHandler27(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 28:
                return new PipeRequestHandler28(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 29:
                return new PipeRequestHandler29(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 30:
                return new PipeRequestHandler30(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 31:
                return new PipeRequestHandler31(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 32:
                return new PipeRequestHandler32(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 33:
                return new PipeRequestHandler33(header, m_userActionsFacade, clientSession, this.m_loggedUserContext);

            case 36:
                return new PipeRequestHandler36(header, m_userActionsFacade, clientSession, this.m_loggedUserContext);

            // The handler for 37 is the only one that receives the task facade and the
            // synchronization database.
            case 37:
                return new PipeRequestHandler37(header, m_tasksFacade, m_synchronizationDB, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            case 38:
                return new PipeRequestHandler38(header, m_guiDispather, clientSession, this.m_loggedUserContext);

            case 40:
                return new PipeRequestHandler40(header, m_userQueriesFacade, clientSession, this.m_loggedUserContext);

            // An unknown byte throws, so the caller has to handle it. The message is the resource
            // text followed by the byte value.
            default:
                throw new ArgumentOutOfRangeException(Resource.RHF_UnknownId + c);
            }
        }
    }
}
