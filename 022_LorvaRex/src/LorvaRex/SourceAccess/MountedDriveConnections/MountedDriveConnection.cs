/*
 * Gives file-system access to a mounted drive: status queries, listing, deleting, moving and
 * opening files for reading. Most public members run their work through ExecuteOnPath, so failures
 * reach callers as a PathAccessException carrying the path. For each call, GetFileStream decides
 * whether to open a file directly or read it through a volume shadow copy. It bases this on the
 * shadow copy manager's settings and a per-path cache of VSS support, which it updates when the
 * provider fails. The info objects it creates keep a reference back to this connection for later
 * refreshes and listings.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Vss;
using RalvoRix;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using LorvaRex.SourceAccess.VSS;

namespace LorvaRex.SourceAccess.MountedDriveConnections
{
    public class MountedDriveConnection : MarshalByRefObject, ISourceConnection, IDisposable
    {
        private readonly ShadowCopyManager _shadowCopyManager;
        private readonly IFileSystemInfoCache _fileSystemInfoCache;

        /// <summary>
        /// Without a shadow copy manager, GetFileStream always takes the direct-open path.
        /// </summary>
        public MountedDriveConnection()
        {
            _shadowCopyManager = null;
            _fileSystemInfoCache = new FileSystemInfoCache();
        }

        public MountedDriveConnection(ShadowCopyManager manager, IFileSystemInfoCache fileSystemInfoCache)
        {
            _shadowCopyManager = manager;
            _fileSystemInfoCache = fileSystemInfoCache;
        }

        /// <summary>
        /// Wraps any exception, including one already wrapped by a nested call, in a
        /// PathAccessException for the given path; IsFile calls GetStatus inside it, so a failure
        /// there arrives double-wrapped.
        /// </summary>
        private T ExecuteOnPath<T>(CymeVelLocalPath path, Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                throw new PathAccessException(path, ex);
            }
        }

        private void ExecuteOnPath(CymeVelLocalPath path, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                throw new PathAccessException(path, ex);
            }
        }

        /// <summary>
        /// A file is tested before a directory; a path that is neither, including one that is
        /// missing entirely, reports FolderUnexists.
        /// </summary>
        public LocalElementStatus GetStatus(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () =>
            {
                if (File.Exists(element.FullPath))
                {
                    return LocalElementStatus.File;
                }
                if (Directory.Exists(element.FullPath))
                {
                    return LocalElementStatus.Folder;
                }
                return LocalElementStatus.FolderUnexists;
            });
        }

        /// <summary>
        /// The ReadOnly flag is cleared first because FileInfo.Delete refuses read-only files.
        /// Directories are removed recursively with their contents, and a path that does not exist
        /// is a silent no-op.
        /// </summary>
        public void Delete(CymeVelLocalPath element)
        {
            ExecuteOnPath(element, () =>
            {
                if (File.Exists(element.FullPath))
                {
                    var fileInfo = new FileInfo(element.FullPath);
                    fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                    fileInfo.Delete();
                    return;
                }
                if (Directory.Exists(element.FullPath))
                {
                    Directory.Delete(element.FullPath, true);
                }
            });
        }

        public bool IsFile(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => GetStatus(element) == LocalElementStatus.File);
        }

        public bool IsDirectory(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => GetStatus(element) == LocalElementStatus.Folder);
        }

        public bool Exists(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => GetStatus(element) != LocalElementStatus.FolderUnexists);
        }

        public DateTime GetLastWriteTime(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => File.GetLastWriteTime(element.FullPath));
        }

        /// <summary>
        /// Returns false only for an IOException other than FileNotFoundException, such as a
        /// sharing violation, which tells callers to fall back. The FileNotFoundException clause
        /// must stay before the IOException clause because it derives from it; otherwise a missing
        /// file would look locked. Any other failure throws NotVSSRelatedFileStreamException.
        /// </summary>
        private bool TryOpenFileStream(string path, out FileStream stream, out DateTime lastWriteTime)
        {
            try
            {
                lastWriteTime = File.GetLastWriteTime(path);
                // FileShare.Read lets other readers keep the file open but fails if another handle
                // holds it for writing, which is the case treated as locked.
                stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                return true;
            }
            catch (FileNotFoundException ex)
            {
                throw new NotVSSRelatedFileStreamException(path, ex);
            }
            catch (IOException)
            {
                stream = null;
                lastWriteTime = DateTime.MinValue;
                return false;
            }
            catch (Exception ex)
            {
                throw new NotVSSRelatedFileStreamException(path, ex);
            }
        }

        /// <summary>
        /// Not wrapped in ExecuteOnPath, so failures surface as raw System.IO exceptions; a folder
        /// that already exists is not an error.
        /// </summary>
        public void CreateFolder(CymeVelLocalPath localPath)
        {
            Directory.CreateDirectory(localPath.FullPath);
        }

        /// <summary>
        /// Falls back to None when there is no manager, VSS is unsupported, the settings skip
        /// locked files, the caller asks for None, or the cache marks the path unsupported.
        /// Otherwise IfLocked and Always pass through, and any other value stays IfLocked. IfLocked
        /// tries a direct read first and uses a shadow copy only when that read hits an
        /// IOException; Always goes straight to the shadow copy.
        /// </summary>
        public WorkingCopyHandle GetFileStream(CymeVelLocalPath filePath, VssUsageMode vssUsage, Guid transferId, ITransferGroup transferGroup, ITransferToken token)
        {
            FileStream stream;
            DateTime lastWriteTime;
            // The cast requires callers to pass a MountedLocalPath, which is also the key for the
            // VSS support cache.
            var mountedPath = (MountedLocalPath)filePath;
            var usage = VssUsageMode.IfLocked;
            if (_shadowCopyManager == null
                || !_shadowCopyManager.IsVssSupported
                || _shadowCopyManager.GetSettings().GetLockedFilesAction() == LockedFilesAction.Skip
                || vssUsage == VssUsageMode.None
                || !_fileSystemInfoCache.IsVssSupported(mountedPath))
            {
                usage = VssUsageMode.None;
            }
            else if (vssUsage == VssUsageMode.IfLocked)
            {
                usage = VssUsageMode.IfLocked;
            }
            else if (vssUsage == VssUsageMode.Always)
            {
                usage = VssUsageMode.Always;
            }

            if (usage == VssUsageMode.None)
            {
                return OpenDirectly(mountedPath);
            }
            if (usage == VssUsageMode.IfLocked && TryOpenFileStream(mountedPath.FullPath, out stream, out lastWriteTime))
            {
                return new WorkingCopyHandle(stream, lastWriteTime);
            }
            if (_shadowCopyManager == null || !_shadowCopyManager.IsVssSupported)
            {
                throw new NotVSSRelatedFileStreamException(mountedPath.FullPath, StringLookup.GetString(-1084483893));
            }
            try
            {
                return _shadowCopyManager.GetShadowFileStream(mountedPath.FullPath, transferId, transferGroup, token);
            }
            catch (VssUnexpectedProviderErrorException)
            {
                // Records the provider failure so later calls for this path skip VSS, then reads
                // the live file instead.
                _fileSystemInfoCache.SetVssNotSupported(mountedPath);
                return OpenDirectly(mountedPath);
            }
        }

        /// <summary>
        /// Throws NotVSSRelatedFileStreamException when the file cannot be opened, since there is
        /// no shadow copy to fall back on here.
        /// </summary>
        private WorkingCopyHandle OpenDirectly(CymeVelLocalPath path)
        {
            FileStream stream;
            DateTime lastWriteTime;
            if (TryOpenFileStream(path.FullPath, out stream, out lastWriteTime))
            {
                return new WorkingCopyHandle(stream, lastWriteTime);
            }
            throw new NotVSSRelatedFileStreamException(path.FullPath, StringLookup.GetString(-1084483893));
        }

        public void Dispose()
        {
        }

        public string GetMimeType(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => Extensions.GetMimeType(element.FullPath));
        }

        public FileAttributes GetAttributes(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => File.GetAttributes(element.FullPath));
        }

        public string GetName(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () => element.GetFileName());
        }

        /// <summary>
        /// Returns null when the path does not exist. The status check and the FileInfo or
        /// DirectoryInfo read are separate steps, so the element can change between them.
        /// </summary>
        public IFSInfo GetInfo(CymeVelLocalPath element)
        {
            return ExecuteOnPath<MountedFileInfo>(element, () =>
            {
                var status = GetStatus(element);
                if (status == LocalElementStatus.File)
                {
                    return new MountedFileInfo(element, status, new FileInfo(element.FullPath), this);
                }
                if (status == LocalElementStatus.Folder)
                {
                    return new MountedDirectoryInfo(element, status, new DirectoryInfo(element.FullPath), this);
                }
                return null;
            });
        }

        /// <summary>
        /// Lists only direct child files. Each child path is built with Combine and cast to
        /// MountedLocalPath, and a failed cast is wrapped in PathAccessException like any IO error.
        /// </summary>
        public IFSInfo[] GetFiles(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () =>
            {
                FileInfo[] files = new DirectoryInfo(element.FullPath).GetFiles();
                var result = new IFSInfo[files.Length];
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo file = files[i];
                    result[i] = new MountedFileInfo((MountedLocalPath)element.Combine(file.Name), LocalElementStatus.File, file, this);
                }
                return result;
            });
        }

        public IFSDirectoryInfo[] GetDirectories(CymeVelLocalPath element)
        {
            return ExecuteOnPath(element, () =>
            {
                DirectoryInfo[] directories = new DirectoryInfo(element.FullPath).GetDirectories();
                var result = new IFSDirectoryInfo[directories.Length];
                for (int i = 0; i < directories.Length; i++)
                {
                    DirectoryInfo directory = directories[i];
                    result[i] = new MountedDirectoryInfo((MountedLocalPath)element.Combine(directory.Name), LocalElementStatus.Folder, directory, this);
                }
                return result;
            });
        }

        /// <summary>
        /// Exceptions are wrapped with the source path only, and a source that does not exist is
        /// ignored rather than reported.
        /// </summary>
        public void Move(CymeVelLocalPath oldElement, CymeVelLocalPath newElement)
        {
            ExecuteOnPath(oldElement, () =>
            {
                var status = GetStatus(oldElement);
                if (status == LocalElementStatus.Folder)
                {
                    Directory.Move(oldElement.FullPath, newElement.FullPath);
                    return;
                }
                if (status == LocalElementStatus.File)
                {
                    File.Move(oldElement.FullPath, newElement.FullPath);
                }
            });
        }

        public bool IsEmpty(CymeVelLocalPath localPath)
        {
            return ExecuteOnPath(localPath, () => FileSystemUtilities.IsDirectoryEmpty(localPath.FullPath));
        }
    }
}
