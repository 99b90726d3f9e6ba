/*
 * Base for pipe requests whose work runs off the calling thread. ProcessRequest calls Prepare
 * synchronously, then queues Execute on the thread pool and returns null straight away. Any
 * exception from Execute is logged and then posted as a background message to the GUI of the
 * request's session.
 */
using System;
using System.Threading;
using IBardCore.Communication.Pipes;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils;

abstract class BackgroundActionBase : UserOperationBase {
    protected readonly IGuiDispatcher guiDispatcher;
    protected readonly GuiProviderContext guiContext;
    
    public BackgroundActionBase(PipeHeaders headers, IUserActionsFacade userActions, IUserQueriesFacade userQueries,
        IFileItemData itemData, IGuiDispatcher dispatcher, ILoggedUserContext userContext) :
            base(headers, userActions, userQueries, itemData, userContext) {
        guiDispatcher = dispatcher;
        guiContext = new GuiProviderContext(headers.Sid);
    }
    
    protected abstract void Prepare();
    public sealed override PidlStreamHolder[] ProcessRequest() {
        Prepare();
        // The exception is caught inside the work item because the caller has already received
        // null and cannot see it.
        ThreadPool.QueueUserWorkItem(state => {
            try {
                Execute();
            } catch (Exception ex) {
                Logger.WriteException(loggedUser, ex);
                guiDispatcher.GetGui(guiContext).PostBackgroundMessage(ex);
            }
        });
        // Null is returned without waiting for Execute, so the caller gets no result from the
        // queued work.
        return null;
    }
    
    protected abstract void Execute();
}
