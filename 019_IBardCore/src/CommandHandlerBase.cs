using IBardCore.Communication.Pipes;
using JalraNia.HighLevelLogic;
using Utils;

/// <summary>
/// Base for commands that act through the user action facade and answer at once.
/// </summary>
internal abstract class CommandHandlerBase : UserOperationBase
{
    protected CommandHandlerBase(PipeHeaders headers, IUserActionsFacade actions, IUserQueriesFacade queries, IFileItemData itemData, ILoggedUserContext userContext)
        : base(headers, actions, queries, itemData, userContext)
    {
    }

    protected IUserActionsFacade GetLogic()
    {
        return GetUserActions();
    }
}
