/// <summary>
/// What RequestHandlerFactory creates for one shell request: the handlers of
/// IBardCore.Communication.Shell.RequestHandlers (BasicRequestHandler) and the ones built on
/// CommandBase. ShellInformationProvider sends the replies Invoke returns, in order.
/// </summary>
internal abstract class PipeRequestHandlerBase
{
    /// <summary>
    /// Handles the request; null or an empty array means no reply.
    /// </summary>
    public abstract PidlStreamHolder[] Invoke();
}
