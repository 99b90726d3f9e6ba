/*
 * Callback that a search invokes on paired IQuickFSTree children, returning a bool to that search.
 */
namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public delegate bool BreakableDoubleQuickTreeSearchAction(IQuickFSTree firstTreeChild, IQuickFSTree secondTreeChild);
}
