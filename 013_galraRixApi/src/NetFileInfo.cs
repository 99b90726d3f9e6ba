using System;
using System.IO;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// A file on the user's account. Serializable so that it crosses the remoting boundary by
    /// value.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("E49C4241-6337-4784-9927-0E17A81E6841")]
    public class NetFileInfo : INetItemInfo
    {
        public string FullPath { get; set; }

        public bool Encryption { get; set; }

        public FileAttributes Attributes { get; set; }

        public DateTime CreationTime { get; set; }

        public bool IsVersioned { get; set; }
    }
}
