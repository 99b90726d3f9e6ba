namespace LorvaRex.TransferTasksManagement
{
    using JalraNia.RemoteCommunication.RSync;

    /// <summary>
    /// The download transfer session controller.
    /// </summary>
    public partial class DownloadTransferSessionController : UniformTransferSessionController
    {
        /// <summary>
        /// The GetTransferSession.
        /// </summary>
        /// <returns>
        /// The <see cref="IRemoteActionSession"/>.
        /// </returns>
        public override IRemoteActionSession GetTransferSession()
        {
            // Each call asks the connector for a new download session rather than reusing one, so
            // callers own the session they receive.
            return this.Connector.CreateIBardDownloadRSyncSession();
        }
    }
}
