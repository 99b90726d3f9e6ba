/*
 * Wraps a remote-path reply. The raw rp string is stored as received, whatever ErrorCode says.
 * Each read of RemotePath calls CymeVelVisualRemotePath.Wrap on it again.
 */
using RalvoRix.Paths;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetFileRemotePathResponseWrapper : AbstractResponseWrapper
    {
        private string _remotePath;

        private GetFileRemotePathResponseWrapper(GetFileRemotePathResponse response)
            : base(response.err)
        {
            _remotePath = response.rp;
        }

        public CymeVelVisualRemotePath RemotePath
        {
            get { return CymeVelVisualRemotePath.Wrap(_remotePath); }
        }

        public static implicit operator GetFileRemotePathResponseWrapper(GetFileRemotePathResponse response)
        {
            return new GetFileRemotePathResponseWrapper(response);
        }
    }
}
