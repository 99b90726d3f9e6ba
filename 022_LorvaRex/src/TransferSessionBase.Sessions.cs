using JalraNia.RemoteCommunication.RSync;

internal abstract partial class TransferSessionBase
{
    /// <summary>
    /// A session of its own for a task that must not share the queue's connection; the caller
    /// disposes it.
    /// </summary>
    internal IRemoteActionSession CreateTaskSession()
    {
        return _session.GetTransferSession();
    }
}
