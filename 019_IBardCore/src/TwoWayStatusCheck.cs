/// <summary>
/// Answers a two-way status query: the status provider's value becomes true when the element is
/// OnlyInDTK or DTKAndCloud.
/// </summary>
internal sealed class TwoWayStatusCheck : ElementCheckBase
{
    public TwoWayStatusCheck(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, queries, itemData, userContext)
    {
    }

    protected override PidlStreamHolder CreateItem(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {

        // Reads the base's Element rather than the descriptor argument; every other status yields
        // a false result.
        JalraNia.HighLevelLogic.TwoWayStatus state = GetStatusProvider().GetTwoWayStatus(Element);

        return new TwoWayStatusResult(state == JalraNia.HighLevelLogic.TwoWayStatus.OnlyInDTK || state == JalraNia.HighLevelLogic.TwoWayStatus.DTKAndCloud);
    }
}
