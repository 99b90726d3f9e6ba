/// <summary>
/// Base for commands that need both the actions and the queries facades. It keeps the two facades
/// given at construction, passes the headers, item data and user context on to CommandBase, and
/// exposes the facades to subclasses through protected getters. Neither facade is checked for null.
/// </summary>
internal abstract class UserOperationBase : CommandBase {
    private readonly JalraNia.HighLevelLogic.IUserActionsFacade userActions;
    private readonly JalraNia.HighLevelLogic.IUserQueriesFacade userQueries;
    public UserOperationBase(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext) : base(headers, itemData, userContext) {
        userActions = actions;
        userQueries = queries;
    }
    protected JalraNia.HighLevelLogic.IUserActionsFacade GetUserActions() {
        return userActions;
    }
    protected JalraNia.HighLevelLogic.IUserQueriesFacade GetUserQueries() {
        return userQueries;
    }
}
