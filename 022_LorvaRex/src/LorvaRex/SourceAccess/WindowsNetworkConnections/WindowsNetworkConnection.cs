/*
 * Gives blocking file-system access to SMB paths in which every remote action runs as a task on a
 * shared WindowsNetworkQueue with the connection's credentials. The calling thread waits for the
 * task to finish. Public members wrap small delegates in DoWindowsNetworkTyped, and the static
 * *Internal helpers inside those delegates touch the disk directly. Info objects from GetInfo,
 * GetFiles and GetDirectories get this connection in their Connection property. GetFileStream
 * returns a WindowsNetworkStream that sends each read back through the same queue.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using RalvoRix;
using RalvoRix.Paths.LocalPaths;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.Abstract;
using LorvaRex.SourceAccess.Exceptions;
using Language;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections {
    /// <summary>
    /// SMB working copy provider.
    /// Executes all remote actions on files in SMB path via thread executor.
    /// </summary>
    class WindowsNetworkConnection : MarshalByRefObject, ISourceConnection {

        /// <summary>
        /// The queue that runs every remote action here; streams from GetFileStream share it, and
        /// Dispose hands this connection back to it.
        /// </summary>
        private readonly WindowsNetworkQueue _queue;
        /// <summary>
        /// Sent with every task, but DoWindowsNetworkTyped passes it through an `as
        /// OrdinaryCredentials` cast, so any other Credentials subtype arrives at the queue as
        /// null.
        /// </summary>
        private readonly Credentials _credentials;

        /// <summary>
        /// Lets WindowsNetworkStream queue its reads with the credentials of the connection that
        /// created it.
        /// </summary>
        internal Credentials ConnectionCredentials {
            get { return _credentials; }
        }

        /// <param name="queue">Source access queue.</param>
        /// <param name="credentials">Credentials for authorization in SMB.</param>
        public WindowsNetworkConnection(WindowsNetworkQueue queue, Credentials credentials) {
            _queue = queue;
            _credentials = credentials;
        }

        /// <summary>
        /// Casts the path to SmbLocalPath, which throws InvalidCastException for any other path
        /// type. It then enqueues the work and blocks until the task completes, so callers see a
        /// plain synchronous call. A task error is rethrown as SourceAccessException carrying the
        /// path and the original as inner exception. Otherwise the result comes back through
        /// AsyncState and is cast to T. GetFiles, GetDirectories and the stream reads pass retry as
        /// true, and the other callers keep false.
        /// </summary>
        internal static T DoWindowsNetworkTyped<T>(Func<SmbLocalPath, T> passage, IBardLocalPath localPath, WindowsNetworkQueue queue, Credentials credentials, bool retry = false) {
            var castedPath = (SmbLocalPath)localPath;
            var task = queue.EnqueueTask(castedPath, delegate(WindowsNetworkQueueTask ignored) {
                T result = passage(castedPath);
                return result;
            }, retry, credentials as OrdinaryCredentials);
            // Waits with no timeout, so the caller stays blocked for as long as the queue takes to
            // run the task.
            task.AsyncWaitHandle.WaitOne();
            if (task.Error != null) {
                throw new SourceAccessException(localPath, task.Error.Message, task.Error);
            }
            return (T)task.AsyncState;
        }

        public string GetMimeType(IBardLocalPath element) {
            // The delegate ignores its argument and uses the captured element, so only the moment
            // of execution moves onto the queue.
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) { return element.FullPath.GetMimeType(); }, element, _queue, _credentials);
        }

        public FileAttributes GetAttributes(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) { return global::System.IO.File.GetAttributes(element.FullPath); }, element, _queue, _credentials);
        }

        public string GetName(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) { return new FileInfo(element.FullPath).Name; }, element, _queue, _credentials);
        }

        /// <summary>
        /// Runs on whatever thread calls it, with no queue. Callers here use it only inside queued
        /// delegates. The file test comes first; a missing or unreachable path falls through both
        /// Exists checks to DoesNotExist.
        /// </summary>
        internal static LocalElementStatus GetStatusInternal(IBardLocalPath element) {
            if (global::System.IO.File.Exists(element.FullPath)) {
                return LocalElementStatus.IsFile;
            }
            if (Directory.Exists(element.FullPath)) {
                return LocalElementStatus.IsDirectory;
            }
            return LocalElementStatus.DoesNotExist;
        }

        public LocalElementStatus GetStatus(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) { return GetStatusInternal(element); }, element, _queue, _credentials);
        }
        
        /// <summary>
        /// A missing path does nothing and raises no error. Directory.Delete without the recursive
        /// flag removes only an empty directory; for a non-empty one its IOException arrives as
        /// SourceAccessException. The true return exists only to give the generic helper a value.
        /// </summary>
        public void Delete(IBardLocalPath element) {
            DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) {
                if (GetStatusInternal(element) == LocalElementStatus.IsFile) {
                    global::System.IO.File.Delete(element.FullPath);
                }
                else if (GetStatusInternal(element) == LocalElementStatus.IsDirectory) {
                    Directory.Delete(element.FullPath);
                }
                return true;
            }, element, _queue, _credentials);
        }

        /// <summary>
        /// Each of these three checks makes one full queued GetStatus round trip.
        /// </summary>
        public bool IsFile(IBardLocalPath element) {
            return this.GetStatus(element).Equals(LocalElementStatus.IsFile);
        }

        public bool IsDirectory(IBardLocalPath element) {
            return this.GetStatus(element).Equals(LocalElementStatus.IsDirectory);
        }

        public bool Exists(IBardLocalPath element) {
            return !this.GetStatus(element).Equals(LocalElementStatus.DoesNotExist);
        }

        /// <summary>
        /// A missing path raises a FileNotFoundException wrapped in SourceAccessException, the same
        /// exception type that queue failures produce.
        /// </summary>
        public DateTime GetLastWriteTime(IBardLocalPath element) {
            var info = GetInfo(element);
            if (info == null) {
                var notFound = new FileNotFoundException("The path does not exist.", element.FullPath);
                throw new SourceAccessException(element, notFound.Message, notFound);
            }
            return info.LastWriteTime;
        }

        /// <summary>
        /// Returns null for a missing path rather than throwing. The directory branch returns a
        /// NetworkDirectoryInfo through the NetworkFileSystemInfo return type. The status is stored
        /// in the info so callers need not check it again.
        /// </summary>
        internal static NetworkFileSystemInfo GetInfoInternal(SmbLocalPath element) {
            var status = GetStatusInternal(element);
            if (status == LocalElementStatus.IsFile) {
                return new NetworkFileSystemInfo(element, new FileInfo(element.FullPath), status);
            }
            if (status == LocalElementStatus.IsDirectory) {
                return new NetworkDirectoryInfo(element, new DirectoryInfo(element.FullPath), status);
            }
            return null;
        }

        /// <summary>
        /// Sets Connection to this connection on a found element and passes null straight through
        /// for a missing one.
        /// </summary>
        public IFSInfo GetInfo(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) { var info = GetInfoInternal((SmbLocalPath)element); if (info == null) return null; info.Connection = this; return info; }, element, _queue, _credentials);
        }

        /// <summary>
        /// Returns plain FileInfo or DirectoryInfo with no Connection attached. The cast on the
        /// file branch gives both branches one return type for the delegate.
        /// </summary>
        internal FileSystemInfo GetRawInfo(SmbLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) {
                var status = GetStatusInternal(element);
                if (status == LocalElementStatus.IsFile) {
                    return (FileSystemInfo)new FileInfo(element.FullPath);
                }
                if (status == LocalElementStatus.IsDirectory) {
                    return new DirectoryInfo(element.FullPath);
                }
                return null;
            }, element, _queue, _credentials);
        }

        /// <summary>
        /// Builds the stream inside the queued task, so the stream constructor's one-off open for
        /// the length also runs on the queue. The handle pairs the read-only stream, which shares
        /// reads, with the element's last write time.
        /// </summary>
        public WorkingCopyHandle GetFileStream(IBardLocalPath filePath, DateTime snapshotCreationTimeLimit, bool forceVSS, Guid transferId, ITransferGroup transferGroup, ITransferToken token) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath path) {
                var info = GetInfoInternal(path);
                return new WorkingCopyHandle(
                           new WindowsNetworkStream(this, _queue, path, FileMode.Open, FileAccess.Read, FileShare.Read),
                           info.LastWriteTime);
            }, filePath, _queue, _credentials);
        }

        /// <summary>
        /// Leaves cleanup of this connection to the queue.
        /// </summary>
        public void Dispose() {
            _queue.DisposeConnection(this);
        }


        /// <summary>
        /// Lists only the top level of the directory. Each entry's path is built by combining the
        /// parent path with the entry name, and each info is attached to this connection.
        /// </summary>
        public IFSInfo[] GetFiles(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) {

                var fileInfos = new DirectoryInfo(element.FullPath).GetFiles();
                var infos = new IFSInfo[fileInfos.Length];
                for (int i = 0; i < fileInfos.Length; i++) {
                    var fileInfo = fileInfos[i];
                    var info = new NetworkFileSystemInfo((SmbLocalPath)element.Combine(fileInfo.Name), fileInfo, LocalElementStatus.IsFile);
                    infos[i] = info;
                    info.Connection = this;
                }
                return infos;
            }, element, _queue, _credentials, true);
        }

        /// <summary>
        /// Same shape as GetFiles, but for subdirectories, built as NetworkDirectoryInfo.
        /// </summary>
        public IFSDirectoryInfo[] GetDirectories(IBardLocalPath element) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) {
                var fileInfos = new DirectoryInfo(element.FullPath).GetDirectories();
                var infos = new IFSDirectoryInfo[fileInfos.Length];
                for (int i = 0; i < fileInfos.Length; i++) {
                    var fileInfo = fileInfos[i];
                    var info = new NetworkDirectoryInfo((SmbLocalPath)element.Combine(fileInfo.Name), fileInfo, LocalElementStatus.IsDirectory);
                    infos[i] = info;
                    info.Connection = this;
                }
                return infos;
            }, element, _queue, _credentials, true);
        }

        /// <summary>
        /// Chooses Directory.Move or File.Move from the source's status. A missing source does
        /// nothing and raises no error.
        /// </summary>
        public void Move(IBardLocalPath oldElement, IBardLocalPath newElement) {
            DoWindowsNetworkTyped(delegate(SmbLocalPath ignored) {
                var status = GetStatus(oldElement);
                if (status == LocalElementStatus.IsDirectory) {
                    Directory.Move(oldElement.FullPath, newElement.FullPath);
                }
                else if (status == LocalElementStatus.IsFile) {
                    global::System.IO.File.Move(oldElement.FullPath, newElement.FullPath);
                }
                return true;
            }, oldElement, _queue, _credentials);
        }

        /// <summary>
        /// Unlike most delegates here, this one uses its argument, the SmbLocalPath cast from
        /// localPath, for the native PathIsDirectoryEmpty call.
        /// </summary>
        public bool IsEmpty(IBardLocalPath localPath) {
            return DoWindowsNetworkTyped(delegate(SmbLocalPath path) { return NativeMethods.PathIsDirectoryEmpty(path.FullPath); }, localPath, _queue, _credentials);
        }
    }
}
