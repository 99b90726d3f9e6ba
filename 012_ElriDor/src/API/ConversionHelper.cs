using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using ServiceClientCommon;

namespace ElriDor.API
{
    /// <summary>
    /// Turns the API's arguments into the service's types and the service's data into the API's
    /// types. A path that cannot be converted is the caller's error: ArgumentException naming the
    /// argument.
    /// </summary>
    internal static class ConversionHelper
    {
        public static IBardVisualRemotePath ToRemotePath(string path, string argumentName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(argumentName);
            }
            if (!IBardVisualRemotePath.IsRemotePathValid(path))
            {
                throw new ArgumentException("Invalid remote path: " + path, argumentName);
            }
            return IBardVisualRemotePath.Wrap(path);
        }

        public static IBardVisualRemotePath ToRemotePath(galraRix.Api.NetFolderInfo folder, string argumentName)
        {
            if (folder == null)
            {
                throw new ArgumentNullException(argumentName);
            }
            return ToRemotePath(folder.FullPath, argumentName);
        }

        public static IBardLocalPath ToLocalPath(string path, string argumentName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(argumentName);
            }
            try
            {
                return IBardLocalPath.Wrap(path);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Invalid local path: " + path, argumentName, ex);
            }
        }

        /// <summary>
        /// A path on a local drive of this machine (downloads go only there).
        /// </summary>
        public static IBardLocalPath ToMountedLocalPath(string path, string argumentName)
        {
            if (path == null)
            {
                throw new ArgumentNullException(argumentName);
            }
            if (!MountedLocalPath.CanWrap(path))
            {
                throw new ArgumentException("Not a path on a local drive: " + path, argumentName);
            }
            return MountedLocalPath.Wrap(path);
        }

        public static JalraNia.RemoteCommunication.SpecialFileType ToInternalSpecialType(galraRix.Api.SpecialFileType type)
        {
            switch (type)
            {
                case galraRix.Api.SpecialFileType.RootDir:
                    return JalraNia.RemoteCommunication.SpecialFileType.RootDir;
                case galraRix.Api.SpecialFileType.HomeDir:
                    return JalraNia.RemoteCommunication.SpecialFileType.HomeDir;
                case galraRix.Api.SpecialFileType.SyncDir:
                    return JalraNia.RemoteCommunication.SpecialFileType.SyncDir;
                case galraRix.Api.SpecialFileType.MobileDir:
                    return JalraNia.RemoteCommunication.SpecialFileType.MobileDir;
                case galraRix.Api.SpecialFileType.AppDataDir:
                    return JalraNia.RemoteCommunication.SpecialFileType.AppDataDir;
                default:
                    throw new ArgumentException("Unknown special folder type: " + type, "type");
            }
        }

        /// <summary>
        /// A folder listed under parent.
        /// </summary>
        public static galraRix.Api.NetFolderInfo ToNetFolderInfo(IBardVisualRemotePath parent, IFileSystemElement element)
        {
            return Folder(element, element.Combine(parent));
        }

        /// <summary>
        /// A folder whose path the service looks up (the user's root has no id: its path is the
        /// user root's).
        /// </summary>
        public static galraRix.Api.NetFolderInfo ToNetFolderInfo(IFileSystemElement element, IServiceFacade serviceFacade)
        {
            return Folder(element, GetRemotePath(element, serviceFacade));
        }

        public static galraRix.Api.NetFileInfo ToNetFileInfo(IBardVisualRemotePath parent, IFileSystemElement element)
        {
            IBardVisualRemotePath path = element.Combine(parent);
            return new galraRix.Api.NetFileInfo
            {
                FullPath = path.FullPath,
                Encryption = element.Encryption != EncryptionType.NoEncryption,
                Attributes = element.Attributes,
                CreationTime = element.AdditionDate ?? DateTime.MinValue,
                IsVersioned = element.IsVersioned
            };
        }

        public static galraRix.Api.FilesBackupTask ToFilesBackupTask(ISynchronizationRoot root, IServiceFacade serviceFacade)
        {
            return new galraRix.Api.FilesBackupTask
            {
                LocalPath = root.LocalPath.FullPath,
                TargetRemotePath = FolderAt(root.TargetRemotePath, serviceFacade),
                BackupType = root.TwoWaySync ? galraRix.Api.FileBackupType.TwoWayBackup : galraRix.Api.FileBackupType.Continuous,
                Encrypted = root.Encrypted != (long)EncryptionType.NoEncryption,
                Compression = root.Compression,
                ForceVss = root.ForceVSS
            };
        }

        /// <summary>
        /// The SQL Server password is not given out.
        /// </summary>
        public static galraRix.Api.DatabaseBackupTask ToDatabaseBackupTask(IDatabaseBackupTask task, IServiceFacade serviceFacade)
        {
            return new galraRix.Api.DatabaseBackupTask
            {
                TargetRemotePath = FolderAt(task.TargetRemotePath, serviceFacade),
                InstanceName = task.Server,
                DatabaseName = task.DatabaseName,
                AuthenticationType = task.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.WindowsAuthentication
                    ? galraRix.Api.AuthenticationType.Windows
                    : galraRix.Api.AuthenticationType.UserPassword,
                User = task.Login,
                MaxIncrementalBackupsAmount = (int)task.MaxIncrementalBackupsAmount,
                Compression = task.Compression,
                Encrypted = task.Encrypted != (long)EncryptionType.NoEncryption
            };
        }

        /// <summary>
        /// The API's callers have only the framework's assemblies: an exception of the framework
        /// goes to them as it is (this returns and the caller rethrows it), any other is replaced
        /// by a plain exception with its message.
        /// </summary>
        public static void ThrowOtherException(Exception ex)
        {
            if (ex.GetType().Assembly == typeof(Exception).Assembly || ex.GetType().Assembly == typeof(Uri).Assembly)
            {
                return;
            }
            throw new Exception(ex.Message);
        }

        /// <summary>
        /// The folder at path; a folder that is gone gives its path only.
        /// </summary>
        private static galraRix.Api.NetFolderInfo FolderAt(IBardVisualRemotePath path, IServiceFacade serviceFacade)
        {
            using (IFileSystemHandle handle = serviceFacade.UserQueriesFacade.GetFileSystemHandle(path))
            {
                if (handle == null)
                {
                    return new galraRix.Api.NetFolderInfo { FullPath = path.FullPath };
                }
                return Folder(handle.GetElement(), path);
            }
        }

        private static galraRix.Api.NetFolderInfo Folder(IFileSystemElement element, IBardVisualRemotePath path)
        {
            return new galraRix.Api.NetFolderInfo
            {
                FullPath = path.FullPath,
                Encryption = element.Encryption != EncryptionType.NoEncryption,
                Attributes = element.Attributes,
                CreationTime = element.AdditionDate ?? DateTime.MinValue,
                IsVersioned = element.IsVersioned
            };
        }

        private static IBardVisualRemotePath GetRemotePath(IFileSystemElement element, IServiceFacade serviceFacade)
        {
            if (element.DatabaseId.HasValue)
            {
                return serviceFacade.UserQueriesFacade.GetFileRemotePath(element.DatabaseId.Value);
            }
            using (IFileSystemHandle root = serviceFacade.UserQueriesFacade.GetUserRootHandle())
            {
                return root.GetRemotePath();
            }
        }
    }
}
