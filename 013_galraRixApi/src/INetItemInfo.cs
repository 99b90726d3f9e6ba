using System;
using System.IO;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// Interface global for object representing network items: files and folders.
    /// </summary>
    [ComVisible(true)]
    [Guid("6A448E26-2F50-4E35-AEE6-E7DDE41CF2F1")]
    public interface INetItemInfo
    {
        /// <summary>
        /// Full path to object on galraRix server.
        /// Path is in form: '..folder_name/file_name.txt'
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// Encryption flag - true if object is encrypted.
        /// </summary>
        bool Encryption { get; }

        /// <summary>
        /// Attributes of item.
        /// </summary>
        FileAttributes Attributes { get; }

        /// <summary>
        /// Create time on galraRix server.
        /// </summary>
        DateTime CreationTime { get; }

        /// <summary>
        /// No summary is given. From the name, this reports whether the item has versions; it is
        /// not defined further here.
        /// </summary>
        bool IsVersioned { get; }
    }
}
