using System;
using System.Runtime.Serialization;
using RalvoRix.Paths;

// Exceptions of the transfer engine that only this part throws and catches.

/// <summary>
/// The user cancelled an upload: CancellableUploadStream refuses to send after the cancel.
/// </summary>
[Serializable]
public class TransferCancelledException : Exception
{
    public TransferCancelledException()
    {
    }

    protected TransferCancelledException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}

namespace JalraNia.RemoteCommunication.Exceptions
{
    /// <summary>
    /// The TCP or TLS connection to the RSync server could not be opened.
    /// </summary>
    [Serializable]
    public class ConnectionOpeningException : RemoteException
    {
        public ConnectionOpeningException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected ConnectionOpeningException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The proxy between this machine and the server refused the connection.
    /// </summary>
    [Serializable]
    public class ProxyException : RemoteException
    {
        public ProxyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ProxyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    /// <summary>
    /// A source path could not be read or changed; the cause is the inner exception.
    /// </summary>
    [Serializable]
    public class PathAccessException : Exception
    {
        public PathAccessException(IBardLocalPath path, Exception innerException)
            : this(path, innerException == null ? null : innerException.Message, innerException)
        {
        }

        public PathAccessException(IBardLocalPath path, string message, Exception innerException)
            : base(message, innerException)
        {
            Path = path;
        }

        protected PathAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public IBardLocalPath Path { get; private set; }
    }
}

namespace JalraNia.FunctionalSubsystems.Crypt.Exceptions
{
    /// <summary>
    /// Content could not be encrypted or decrypted; a transfer retries once after it.
    /// </summary>
    [Serializable]
    public class EncryptionFailedException : Exception
    {
        public EncryptionFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected EncryptionFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions
{
    /// <summary>
    /// The Volume Shadow Copy support could not be loaded; the shadow copy manager then works
    /// without it.
    /// </summary>
    [Serializable]
    public class VSSSupportLoadingException : Exception
    {
        public VSSSupportLoadingException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        protected VSSSupportLoadingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The volume has too little free space for a snapshot.
    /// </summary>
    [Serializable]
    public class NotEnoughDiskSpaceToCreateSnapshotException : UnableToCreateWorkingCopyException
    {
        public NotEnoughDiskSpaceToCreateSnapshotException(string volume)
            : base(volume)
        {
        }

        protected NotEnoughDiskSpaceToCreateSnapshotException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The shadow copy service ran out of resources.
    /// </summary>
    [Serializable]
    public class VSSOutOfResourceException : UnableToCreateWorkingCopyException
    {
        public VSSOutOfResourceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected VSSOutOfResourceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace LorvaRex
{
    /// <summary>
    /// The local file of a task is gone.
    /// </summary>
    [Serializable]
    public class FileMissingException : Exception
    {
        public FileMissingException(IBardLocalPath path)
            : base(path == null ? null : path.FullPath)
        {
        }

        protected FileMissingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The local folder of a task is gone.
    /// </summary>
    [Serializable]
    public class DirectoryMissingException : Exception
    {
        public DirectoryMissingException(IBardLocalPath path)
            : base(path == null ? null : path.FullPath)
        {
        }

        protected DirectoryMissingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The remote parent folder of an upload could not be read.
    /// </summary>
    [Serializable]
    public class FileParentNotFoundException : Exception
    {
        public FileParentNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected FileParentNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A folder would be overwritten by a file; the message names both paths.
    /// </summary>
    [Serializable]
    public class DirectoryWithFileOverwriteAttemptException : Exception
    {
        public DirectoryWithFileOverwriteAttemptException(string targetPath, string sourcePath)
            : base(string.Format("{0} <- {1}", targetPath, sourcePath))
        {
        }

        protected DirectoryWithFileOverwriteAttemptException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// A file would be overwritten by a folder; the message names both paths.
    /// </summary>
    [Serializable]
    public class FileWithDirectoryOverwriteAttemptException : Exception
    {
        public FileWithDirectoryOverwriteAttemptException(string targetPath, string sourcePath)
            : base(string.Format("{0} <- {1}", targetPath, sourcePath))
        {
        }

        protected FileWithDirectoryOverwriteAttemptException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// A task was started again while it was running or finished.
    /// </summary>
    [Serializable]
    public class NotAllowedInCurrentTaskStateException : InvalidOperationException
    {
        public NotAllowedInCurrentTaskStateException()
        {
        }

        protected NotAllowedInCurrentTaskStateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

namespace LorvaRex.SourceAccess.Exceptions
{
    /// <summary>
    /// A source (drive, share or FTP server) could not be read for a path.
    /// </summary>
    [Serializable]
    public class SourceAccessException : Exception
    {
        public SourceAccessException(IBardLocalPath path, Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
            Path = path;
        }

        protected SourceAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [field: NonSerialized]
        public IBardLocalPath Path { get; private set; }
    }
}

namespace JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions
{
    /// <summary>
    /// A source file could not be opened for reading, for a reason that shadow copies do not
    /// solve (it is gone, access is refused, or it is locked with no shadow copy available).
    /// </summary>
    [Serializable]
    public class NotVSSRelatedFileStreamException : UnableToCreateWorkingCopyException
    {
        public NotVSSRelatedFileStreamException(string path, Exception innerException)
            : base(path, innerException)
        {
        }

        public NotVSSRelatedFileStreamException(string path, string message)
            : base(string.Format("{0}: {1}", path, message))
        {
        }

        protected NotVSSRelatedFileStreamException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The snapshot of the volume has no such file.
    /// </summary>
    [Serializable]
    public class SnapshotDoesntContainFileException : UnableToCreateWorkingCopyException
    {
        public SnapshotDoesntContainFileException(string path)
            : base(path)
        {
        }

        protected SnapshotDoesntContainFileException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
