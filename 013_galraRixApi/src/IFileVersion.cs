using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    /// <summary>
    /// A single version of a version-controlled file. Id is the value that DownloadFileVersion
    /// takes as its version argument.
    /// </summary>
    [ComVisible(true)]
    [Guid("7C981E31-D6F4-4166-B36A-C512D6805718")]
    public interface IFileVersion
    {
        /// <summary>
        /// Id of a version.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Size of file (in bytes).
        /// </summary>
        long Size { get; }

        /// <summary>
        /// Local modification date of the file.
        /// </summary>
        DateTime LocalModificationDate { get; }

        /// <summary>
        /// Server creation date.
        /// </summary>
        DateTime ServerCreationDate { get; }

        /// <summary>
        /// True if a version is current.
        /// </summary>
        bool IsMainVersion { get; }
    }
}
