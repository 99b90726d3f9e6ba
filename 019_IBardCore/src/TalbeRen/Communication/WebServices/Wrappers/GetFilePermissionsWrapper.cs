/*
 * Builds a GetFilePermissions request carrying a single file id; the implicit conversion returns
 * that instance.
 */
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetFilePermissionsWrapper
    {
        private GetFilePermissions _gf;

        public GetFilePermissionsWrapper(long fileId)
        {
            _gf = new GetFilePermissions();
            _gf.fileId = fileId;
        }

        public static implicit operator GetFilePermissions(GetFilePermissionsWrapper wrapper)
        {
            return wrapper._gf;
        }
    }
}
