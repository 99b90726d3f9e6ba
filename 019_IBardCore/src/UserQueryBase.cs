/// <summary>
/// Base for commands that only query. It keeps the queries facade read-only and returns it through
/// a protected getter, which is marked DebuggerStepThrough so the debugger steps over it.
/// </summary>
internal abstract class UserQueryBase : CommandBase {
    private readonly JalraNia.HighLevelLogic.IUserQueriesFacade userQueries;
    public UserQueryBase(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext) : base(headers, itemData, userContext) {
        userQueries = queries;
    }
    [System.Diagnostics.DebuggerStepThrough]
    protected JalraNia.HighLevelLogic.IUserQueriesFacade GetUserQueries() {
        return userQueries;
    }
}
