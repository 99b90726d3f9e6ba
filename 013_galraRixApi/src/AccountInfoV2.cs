using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// AccountInfo with the largest file size, in bytes, that is indexed.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("34EF1F3B-B4FB-49AC-B277-2FD75F273E0F")]
    public class AccountInfoV2 : AccountInfo
    {
        public long MaxIndexedFileSize { get; set; }
    }
}
