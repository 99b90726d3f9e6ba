using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// Space of the user's account, in bytes. Serializable so that it crosses the remoting
    /// boundary by value.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("7CB949B9-B40E-4F6D-A161-EE8E8007D0E5")]
    public class AccountInfo
    {
        public long TotalDiskSpace { get; set; }

        public long UsedDiskSpace { get; set; }

        public long FreeDiskSpace { get; set; }
    }
}
