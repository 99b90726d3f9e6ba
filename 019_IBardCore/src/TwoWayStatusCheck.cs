internal sealed class TwoWayStatusCheck : ElementCheckBase
{
    protected override PidlStreamHolder BuildTwoWayStatus(JalraNia.HighLevelLogic.IExtendedElementDescriptor descriptor) {

        JalraNia.HighLevelLogic.TwoWayStatus state = GetStatusProvider().GetTwoWayStatus(Element);

        // True only when the element's two-way status is OnlyInDTK or DTKAndCloud; every other
        // status gives false.
        return new TwoWayStatusResult(state == JalraNia.HighLevelLogic.TwoWayStatus.OnlyInDTK || state == JalraNia.HighLevelLogic.TwoWayStatus.DTKAndCloud);
    }
}
