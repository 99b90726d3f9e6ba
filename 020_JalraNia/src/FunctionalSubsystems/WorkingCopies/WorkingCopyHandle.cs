using System;
using System.IO;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// An opened working copy of a file: the stream to read it from and the file's last write time
    /// when it was opened.
    /// </summary>
    public class WorkingCopyHandle
    {
        public WorkingCopyHandle(Stream fileStream, DateTime lastModificationTime)
        {
            FileStream = fileStream;
            LastModificationTime = lastModificationTime;
        }

        public Stream FileStream { get; private set; }

        public DateTime LastModificationTime { get; private set; }
    }
}
