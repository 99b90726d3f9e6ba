/*
 * Callback that a search invokes on one IQuickFSTree child, returning a bool to that search.
 */
namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public delegate bool BreakableQuickTreeSearchAction(IQuickFSTree child);
}
