using System;
using System.IO;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// A folder on the user's account. Serializable so that it crosses the remoting boundary by
    /// value; callers pass it back to name the folder by FullPath.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("1329818E-03B6-4C2E-8A2D-BC2CE2D7B95E")]
    public class NetFolderInfo : INetItemInfo
    {
        public string FullPath { get; set; }

        public bool Encryption { get; set; }

        public FileAttributes Attributes { get; set; }

        public DateTime CreationTime { get; set; }

        public bool IsVersioned { get; set; }
    }
}
