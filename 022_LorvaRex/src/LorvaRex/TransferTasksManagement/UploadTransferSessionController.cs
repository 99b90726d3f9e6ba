/*
 * Upload controller that creates upload rsync sessions through the shared connector. It tightens
 * the stop rule so that an upload can only be stopped while the connection is alive.
 */
using JalraNia.RemoteCommunication.RSync;

namespace LorvaRex.TransferTasksManagement
{
    public class UploadTransferSessionController : UniformTransferSessionController
    {
        public UploadTransferSessionController(IRSyncConnector rsyncConnector)
            : base(rsyncConnector)
        {
        }

        public override IRemoteActionSession GetTransferSession()
        {
            return Connector.CreateIBardUploadRSyncSession();
        }

        protected override bool IsStoppingAvailableInternal
        {
            get
            {
                // Both the inherited busy-session condition and a live connection must hold. For
                // example, a busy session whose connection dropped gives false.
                var baseValue = base.IsStoppingAvailableInternal;
                if (!baseValue || !IsConnectionAlive)
                    return false;
                return true;
            }
        }
    }
}
