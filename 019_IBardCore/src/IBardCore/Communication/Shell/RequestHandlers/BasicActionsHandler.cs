/*
 * Base classes for shell requests that trigger user actions. BasicActionsHandler only stores the
 * actions and queries facades for its subclasses. ActionsHandler fixes the request flow: Handle
 * reads all parameters synchronously on the calling thread, queues HandleAction on the thread pool
 * and returns null at once. Failures in the background work are logged and posted to the
 * requesting user's GUI. ActionsWithResponseHandler adds nothing beyond the shared constructor.
 */
using IBardCore.Communication.Pipes;
using Utils;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    /// <summary>
    /// Simple handler for action requests.
    /// </summary>
    internal abstract class BasicActionsHandler : BasicRequestHandler
    {
        private readonly IUserActionsFacade _userActionsFacade;
        private readonly IUserQueriesFacade _userQueriesFacade;

        protected IUserActionsFacade UserActionsFacade
        {
            get { return _userActionsFacade; }
        }
        protected IUserQueriesFacade UserQueriesFacade
        {
            get { return _userQueriesFacade; }
        }

        public BasicActionsHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestStream, ILoggedUserContext loggedUserContext)
            :base(headers, requestStream, loggedUserContext)
        {
            _userActionsFacade = userActionsFacade;
            _userQueriesFacade = userQueriesFacade;
        }
    }

    /// <summary>
    /// Asynchronus handler for forward request, that do not expect a response.
    /// </summary>
    internal abstract class ActionsHandler : BasicActionsHandler
    {
        private readonly IGuiDispatcher _guiProvider;

        /// <summary>
        /// GUI context bound to the requesting session's Sid, built once per handler; subclasses
        /// pass it to the facades and it also routes background error messages.
        /// </summary>
        protected readonly GuiProviderContext bp;

        protected abstract void ReadParams();
        protected abstract void HandleAction();

        public ActionsHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestStream, IGuiDispatcher guiProvider, ILoggedUserContext loggedUserContext)
            :base(headers, userActionsFacade, userQueriesFacade, requestStream, loggedUserContext)
        {
            _guiProvider = guiProvider;
            this.bp = new GuiProviderContext( headers.Sid );
        }

        public sealed override Messages.BasicResponse[] Handle()
        {
            // Runs before queueing, so the request stream is fully consumed on the calling thread
            // and HandleAction works only from the fields ReadParams stored.
            ReadParams();

            System.Threading.ThreadPool.QueueUserWorkItem( delegate
            {
                try
                {
                    HandleAction();
                }
                catch (System.Exception e)
                {
                    // An exception thrown in the work item cannot reach the caller, so it is
                    // logged with the user context and posted to the GUI found for bp instead.
                    Logger.WriteException(_loggedUserContext, e);
                    _guiProvider.GetGui( bp ).PostBackgroundMessage(e);
                }
            });
            
            // Returns null rather than an empty array; Handle returns before HandleAction has run.
            return null;
        }        
    }

    /// <summary>
    /// Synchronus handler for forward requests, that expect a response.
    /// </summary>
    internal abstract class ActionsWithResponseHandler : BasicActionsHandler
    {
        public ActionsWithResponseHandler(PipeHeaders headers, IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade, IRequestStream requestStream, ILoggedUserContext loggedUserContext)
            :base(headers, userActionsFacade, userQueriesFacade, requestStream, loggedUserContext)
        { }
    }
}
