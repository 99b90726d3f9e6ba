/*
 * Wraps a file-permissions reply, mapping the fo details onto a FilePermissions object read
 * through FilePermissions. The presence of fo alone decides whether the mapping runs, so a reply
 * with a nonzero ErrorCode that still has fo also yields permissions.
 */
using TalbeRen.OnlineBackup;
using JalraNia.RemoteCommunication;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetFilePermissionsResponseWrapper : AbstractResponseWrapper
    {
        private IFilePermissions _permissions;

        public IFilePermissions FilePermissions
        {
            get { return _permissions; }
        }

        /// <summary>
        /// The fo details are read whenever they are present. An error reply with no fo leaves
        /// FilePermissions null.
        /// </summary>
        public GetFilePermissionsResponseWrapper(GetFilePermissionsResponse gfpr)
            : base(gfpr.err)
        {
            FileDetails fileDetails = gfpr.fo;
            if (fileDetails == null)
                return;
            // Maps the group name, group and others read/write flags, iso to IsOwner, and ownn to
            // Owner.
            _permissions = new JalraNia.RemoteCommunication.FilePermissions
            {
                GroupName = fileDetails.gn,
                GroupRead = fileDetails.gr,
                GroupWrite = fileDetails.gw,
                OthersRead = fileDetails.or,
                OthersWrite = fileDetails.ow,
                IsOwner = fileDetails.iso,
                Owner = fileDetails.ownn
            };
        }

        public static implicit operator GetFilePermissionsResponseWrapper(GetFilePermissionsResponse response)
        {
            return new GetFilePermissionsResponseWrapper(response);
        }
    }
}
