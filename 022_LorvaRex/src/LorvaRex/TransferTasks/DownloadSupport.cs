using System;
using System.Runtime.Serialization;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// The downloaded local file had to be deleted and could not be; FileName names it.
    /// </summary>
    [Serializable]
    public class DownloadedFileDeletionException : Exception
    {
        public DownloadedFileDeletionException(string fileName, Exception innerException)
            : base(fileName, innerException)
        {
            FileName = fileName;
        }

        protected DownloadedFileDeletionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string FileName { get; private set; }
    }
}

/// <summary>
/// Runs one of two callbacks depending on whether the visited element is a file or a folder.
/// </summary>
internal sealed class FSEVisitor : IFileSystemElementVisitor
{
    private readonly Action<IFile> _onFile;
    private readonly Action<IDirectory> _onDirectory;

    public FSEVisitor(Action<IFile> onFile, Action<IDirectory> onDirectory)
    {
        _onFile = onFile;
        _onDirectory = onDirectory;
    }

    public void Visit(IFile file)
    {
        if (_onFile != null)
            _onFile(file);
    }

    public void Visit(IDirectory directory)
    {
        if (_onDirectory != null)
            _onDirectory(directory);
    }
}
