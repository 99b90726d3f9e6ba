using System;
using System.Runtime.InteropServices;
using galraRix.Api.Helpers;

namespace galraRix.Api
{
    /// <summary>
    /// Adds the V2 members on top of the base wrapper and uses the same exception translation.
    /// </summary>
    [ComVisible(true)]
    [Guid("355C904E-16C5-4C94-890D-389EAFF6E8B0")]
    internal class IGalraRixWrapperV2 : IGalraRixWrapper, IGalraRixV2
    {
        /// <summary>
        /// This field shadows the base field but is typed as IGalraRixV2, so the V2-only members
        /// can be called without a cast. Both fields hold the same instance.
        /// </summary>
        private readonly IGalraRixV2 _i;

        public IGalraRixWrapperV2(IGalraRixV2 i, IApiCallback callback)
            : base(i, callback)
        {
            _i = i;
        }

        public string[] FindFilesIncluding(string[] parentFiles, string query)
        {
            return TranslateExceptions(() => _i.FindFilesIncluding(parentFiles, query));
        }

        public void UploadFileEx(string localPath, string remotePath, bool encrypt, bool compressPackages, bool forceVss,
            bool indexFile)
        {
            TranslateExceptions(() => _i.UploadFileEx(localPath, remotePath, encrypt, compressPackages, forceVss, indexFile));
        }

        public string GetSpecialFolder(SpecialFileType type, string parameter)
        {
            return TranslateExceptions(() => _i.GetSpecialFolder(type, parameter));
        }

        public AccountInfoV2 AccountInformationV2
        {
            get { return TranslateExceptions(() => _i.AccountInformationV2); }
        }
    }
}
