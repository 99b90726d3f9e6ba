/*
 * Runs one remote action over a connection set up with AuthenticateNaive in place of full
 * authentication, and wraps the stream in a cancellable upload stream. While the action runs, a
 * handler watches the end of each remote action and breaks the connection when needed.
 */
using System.IO;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using Utils;

internal sealed partial class ReportingNetworkSession : RSyncConnectionBase, INetworkSession, IReportRSyncSession
{
    protected override void InitializeStream(Stream stream)
    {
        SetBaseStream(new CancellableUploadStream(UserContext, stream));
    }

    public void PerformActionWithoutAuthentication(IRemoteAction action, string url)
    {
        OperationDelegate<bool> method = null;
        EnsureConnected();
        AuthenticateNaive(url);
        try {
            if (method == null) {
                method = delegate
                {
                    // The handler is attached inside the error-handling wrapper and removed in
                    // finally, so it is detached even when the action throws.
                    RemoteActionEnded += OnRemoteActionEnded;
                    action.ExecuteAction(this);
                    return true;
                };
            }
            RunWithErrorHandling<bool>(method);
        }
        finally
        {
            RemoteActionEnded -= OnRemoteActionEnded;
        }
    }

    private void OnRemoteActionEnded(object sender, RemoteActionEndedEventArgs e)
    {
        // The connection is kept only if the host is alive and there was either no inner exception
        // or a user decision; for example, a live host with an exception and no decision leads to
        // Break.
        if ((e.IsRemoteHostAlive) && ((e.InnerException == null) || (e.UserDecision)))
        {
            return;
        }
        Break();
    }
}
