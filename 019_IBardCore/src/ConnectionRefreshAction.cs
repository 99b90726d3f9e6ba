/// <summary>
/// Runs as a command whose result is always an empty holder array.
/// </summary>
internal sealed class ConnectionRefreshAction : CommandBase
{
    public override PidlStreamHolder[] Execute() {

        if (GetContext().GetIndex() == 1)
            GetContext().GetLabel();

        return new PidlStreamHolder[0];
    }
}
