/*
 * Gives file-system access to SMB network paths by running each operation as a task on a shared
 * WindowsNetworkQueue under this connection's credentials, with the caller blocking until the task
 * finishes. Every member that goes through ExecuteOnQueue shares the same path: it enqueues a
 * lambda, waits for it, and turns any task error into a PathAccessException. Info objects built
 * inside those tasks are bound back to this connection through SetConnection, and file streams are
 * handed both the connection and the queue. Dispose hands the connection back to the queue.
 */
using System;
using System.IO;
using RalvoRix;
using Utils;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RSyncLib;
using LorvaRex.SourceAccess.WindowsNetworkConnections;
using JalraNia.RemoteCommunication;
using LorvaRex.SourceAccess.Abstract;
using LorvaRex.SourceAccess;

internal class SmbSourceConnection : MarshalByRefObject, ISourceConnection
{
    /// <summary>
    /// The shared queue that runs the queued operations; it also receives this connection on
    /// Dispose.
    /// </summary>
    private readonly WindowsNetworkQueue queue;
    /// <summary>
    /// Sent with every queued task, but only as OrdinaryCredentials: the `as` cast yields null for
    /// any other credentials type.
    /// </summary>
    private readonly Credentials credentials;

    public SmbSourceConnection(WindowsNetworkQueue queue, Credentials credentials)
    {
        this.queue = queue;
        this.credentials = credentials;
    }

    internal Credentials GetCredentials()
    {
        return this.credentials;
    }

    /// <summary>
    /// The path must be an SmbLocalPath, otherwise the cast throws InvalidCastException before
    /// anything is queued. The result is read from the task's AsyncState and cast to T.
    /// </summary>
    internal static T ExecuteOnQueue<T>(Func<SmbLocalPath, T> action, IBardLocalPath path, WindowsNetworkQueue queue, Credentials credentials, bool callInContext)
    {
        var wqt = queue
            .EnqueueTask(
                (SmbLocalPath) path,
                q => action((SmbLocalPath) path),
                callInContext,
                credentials as OrdinaryCredentials);

        // Blocks the calling thread with no timeout until the queued task signals completion.
        wqt.AsyncWaitHandle.WaitOne();
        if (wqt.Error != null)
        {
            // Keeps the task's exception as the inner exception and reuses its message, so callers
            // see one exception type for every failure that happens inside a queued task.
            throw new PathAccessException(path, wqt.Error.Message, wqt.Error);
        }

        return (T) wqt.AsyncState;
    }

    public string GetMimeType(IBardLocalPath path)
    {
        return
            ExecuteOnQueue(p => Extensions.GetMimeType(path.FullPath), path, queue, credentials,
                false);
    }

    public FileAttributes GetAttributes(IBardLocalPath path)
    {
        return ExecuteOnQueue(p => File.GetAttributes(path.FullPath), path, queue, credentials,
            false);
    }

    public string GetName(IBardLocalPath path)
    {
        return
            ExecuteOnQueue(
                p => new FileInfo(path.FullPath).Name, path, queue, credentials,
                false);
    }

    public void Delete(IBardLocalPath path)
    {
        ExecuteOnQueue(
            p =>
            {
                // A file is checked before a directory. A path that is neither is left alone, and
                // Delete returns without error.
                if (GetLocalElementStatus(path) == LocalElementStatus.File)
                {
                    File.Delete(path.FullPath);
                }
                else if (GetLocalElementStatus(path) == LocalElementStatus.Directory)
                {
                    // Deletes non-recursively; a non-empty directory makes Directory.Delete throw,
                    // which reaches the caller as a PathAccessException.
                    Directory.Delete(path.FullPath);
                }

                // The true value only satisfies the generic result of ExecuteOnQueue; Delete
                // discards it.
                return true;
            }, path, queue, credentials, false);
    }

    public void Move(IBardLocalPath oldPath, IBardLocalPath newPath)
    {
        ExecuteOnQueue(
            p =>
            {
                // The status comes from GetStatus, which queues a second task from inside this
                // one, unlike Delete, which calls GetLocalElementStatus directly. If oldPath does
                // not exist, nothing is moved and no error is raised.
                LocalElementStatus s = GetStatus(oldPath);
                if (s == LocalElementStatus.Directory)
                {
                    Directory.Move(oldPath.FullPath, newPath.FullPath);
                }
                else if (s == LocalElementStatus.File)
                {
                    File.Move(oldPath.FullPath, newPath.FullPath);
                }

                return true;
            }, oldPath, queue, credentials, false);
    }

    /// <summary>
    /// Returns a FileInfo or DirectoryInfo created inside the queued task, or null when the path
    /// does not exist.
    /// </summary>
    internal FileSystemInfo GetFileSystemInfo(SmbLocalPath path)
    {
        return ExecuteOnQueue<FileSystemInfo>(
            p =>
            {
                var status = GetLocalElementStatus(path);
                if (status == LocalElementStatus.File)
                {
                    return new FileInfo(path.FullPath);
                }
                else if (status == LocalElementStatus.Directory)
                {
                    return new DirectoryInfo(path.FullPath);
                }
                else
                {
                    return null;
                }
            }, path, queue, credentials, false);
    }

    /// <summary>
    /// Does not go through the queue itself; in this class it is only called from inside queued
    /// lambdas. It returns null for a missing path, and a NetworkDirectoryInfo for a directory.
    /// </summary>
    internal static NetworkFileSystemInfo CreateNetworkFileSystemInfo(SmbLocalPath path)
    {
        LocalElementStatus leh = GetLocalElementStatus(path);

        if (leh == LocalElementStatus.File)
        {
            return new NetworkFileSystemInfo(path, new FileInfo(path.FullPath), leh);
        }
        else if (leh == LocalElementStatus.Directory)
        {
            return new NetworkDirectoryInfo(path, new DirectoryInfo(path.FullPath), leh);
        }
        else
        {
            return null;
        }
    }

    public IFSInfo GetInfo(IBardLocalPath path)
    {
        return ExecuteOnQueue(
            p =>
            {
                // Null for a missing path is passed straight through, which lets GetLastWriteTime
                // turn it into a FileNotFoundException.
                var info = CreateNetworkFileSystemInfo((SmbLocalPath) path);
                if (info == null)
                {
                    return null;
                }

                info.SetConnection(this);
                return (AbstractFileInfo) info;
            }, path, queue, credentials, false);
    }

    /// <summary>
    /// IsFile, IsDirectory and Exists each cost one queued status check. Calling them in turn
    /// repeats the round trip, and the answer can change between calls.
    /// </summary>
    public bool IsFile(IBardLocalPath path)
    {
        return GetStatus(path) == LocalElementStatus.File;
    }

    public bool IsDirectory(IBardLocalPath path)
    {
        return GetStatus(path) == LocalElementStatus.Directory;
    }

    public bool Exists(IBardLocalPath path)
    {
        return GetStatus(path) != LocalElementStatus.NotExists;
    }

    public void CreateFolder(IBardLocalPath path)
    {
        // Creating folders is not offered over this connection; every call throws.
        throw new NotSupportedException();
    }

    public DateTime GetLastWriteTime(IBardLocalPath path)
    {
        // GetInfo returns null for a missing path, which is reported as a PathAccessException.
        IFSInfo info = GetInfo(path);
        if (info == null)
        {
            throw new PathAccessException(path, new FileNotFoundException(null, path.FullPath));
        }
        return info.LastWriteTime;
    }

    public WorkingCopyHandle GetFileStream(IBardLocalPath sourcePath, VssUsageMode vssMode, Guid destDir,
        ITransferGroup transferGroup,
        ITransferToken transferToken)
    {
        return
            ExecuteOnQueue(
                path =>
                {
                    // The last write time comes from the same queued task that opens the stream
                    // and is stored in the returned handle.
                    var info = CreateNetworkFileSystemInfo(path);
                    return
                        new WorkingCopyHandle(
                            new SmbFileStream(this, queue, path, FileMode.Open,
                                FileAccess.Read, FileShare.Read), info.LastWriteTime);
                }, sourcePath, queue, credentials, false);
    }

    public void Dispose()
    {
        queue.DisposeConnection(this);
    }

    public IFSInfo[] GetFiles(IBardLocalPath path)
    {
        return ExecuteOnQueue(
            p =>
            {
                // Lists only the files directly in this directory. Each child path is the parent
                // path combined with the file name, and each entry is bound to this connection.
                FileInfo[] results = new DirectoryInfo(path.FullPath).GetFiles();
                IFSInfo[] netResults = new IFSInfo[results.Length];

                for (int i = 0; i < results.Length; i++)
                {
                    FileInfo f = results[i];
                    var nfsInfo = new NetworkFileSystemInfo((SmbLocalPath) path.Combine(f.Name), f,
                        LocalElementStatus.File);
                    netResults[i] = nfsInfo;
                    nfsInfo.SetConnection(this);
                }

                return netResults;
            }, path, queue, credentials, true);
    }

    public IFSDirectoryInfo[] GetDirectories(IBardLocalPath path)
    {
        return ExecuteOnQueue(
            p =>
            {
                // Lists only the immediate subdirectories; each one is wrapped the same way as the
                // files in GetFiles.
                DirectoryInfo[] results = new DirectoryInfo(path.FullPath).GetDirectories();
                IFSDirectoryInfo[] netResults = new IFSDirectoryInfo[results.Length];

                for (int i = 0; i < results.Length; i++)
                {
                    DirectoryInfo d = results[i];
                    var nfdInfo = new NetworkDirectoryInfo((SmbLocalPath) path.Combine(d.Name), d,
                        LocalElementStatus.Directory);

                    netResults[i] = nfdInfo;
                    nfdInfo.SetConnection(this);
                }

                return netResults;
            }, path, queue, credentials, true);
    }

    public bool IsEmpty(IBardLocalPath dirPath)
    {
        // This is the only lambda that uses the queued path argument p instead of capturing the
        // outer path; both refer to the same path.
        return ExecuteOnQueue(p => FileSystemUtilities.IsDirectoryEmpty(p.FullPath), dirPath, queue, credentials, false);
    }

    internal static LocalElementStatus GetLocalElementStatus(IBardLocalPath path)
    {
        // A path is checked as a file before as a directory and is reported as NotExists if
        // neither check finds it, reflecting the file system at the moment of the call.
        if (File.Exists(path.FullPath))
        {
            return LocalElementStatus.File;
        }

        if (Directory.Exists(path.FullPath))
        {
            return LocalElementStatus.Directory;
        }

        return LocalElementStatus.NotExists;
    }

    public LocalElementStatus GetStatus(IBardLocalPath path)
    {
        return ExecuteOnQueue(p => GetLocalElementStatus(path), path, queue, credentials, false);
    }
}
