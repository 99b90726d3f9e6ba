using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix;
using RalvoRix.Paths;
using Utils;

namespace LorvaRex.SourceAccess.FTPConnection
{
    /// <summary>
    /// A backup source on an FTP server (ftp:// paths), read and changed through the framework's
    /// FTP client with the stored user name and password (anonymous without them). A path is a
    /// file when the server tells its size, a folder when it lists its content.
    /// </summary>
    internal sealed class FTPSourceConnection : MarshalByRefObject, ISourceConnection
    {
        private readonly ILoggedUserContext _userContext;
        private readonly IBardLocalPath _root;
        private readonly Credentials _credentials;

        public FTPSourceConnection(ILoggedUserContext userContext, IBardLocalPath root, Credentials credentials)
        {
            _userContext = userContext;
            _root = root;
            _credentials = credentials;
        }

        private FtpWebRequest CreateRequest(string uri, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.UseBinary = true;
            request.KeepAlive = false;
            var ordinary = _credentials as OrdinaryCredentials;
            if (ordinary != null)
                request.Credentials = new NetworkCredential(ordinary.User, ordinary.Password);
            return request;
        }

        private FtpWebResponse Execute(string uri, string method)
        {
            return (FtpWebResponse)CreateRequest(uri, method).GetResponse();
        }

        private static string DirectoryUri(IBardLocalPath path)
        {
            return path.FullPath.EndsWith("/") ? path.FullPath : path.FullPath + "/";
        }

        private bool TryGetFile(IBardLocalPath path, out long length, out DateTime lastWriteTime)
        {
            try
            {
                using (FtpWebResponse response = Execute(path.FullPath, WebRequestMethods.Ftp.GetFileSize))
                    length = response.ContentLength;
                using (FtpWebResponse response = Execute(path.FullPath, WebRequestMethods.Ftp.GetDateTimestamp))
                    lastWriteTime = response.LastModified;
                return true;
            }
            catch (WebException)
            {
                length = 0;
                lastWriteTime = DateTime.MinValue;
                return false;
            }
        }

        private List<string> ListNames(IBardLocalPath directory)
        {
            var names = new List<string>();
            using (FtpWebResponse response = Execute(DirectoryUri(directory), WebRequestMethods.Ftp.ListDirectory))
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string name = line.Trim().TrimEnd('/');
                    int slash = name.LastIndexOf('/');
                    if (slash >= 0)
                        name = name.Substring(slash + 1);
                    if (name.Length > 0 && name != "." && name != "..")
                        names.Add(name);
                }
            }
            return names;
        }

        private bool IsListable(IBardLocalPath path)
        {
            try
            {
                ListNames(path);
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        private T Execute<T>(IBardLocalPath path, Func<T> action)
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

        public LocalElementStatus GetStatus(IBardLocalPath path)
        {
            long length;
            DateTime lastWriteTime;
            if (TryGetFile(path, out length, out lastWriteTime))
                return LocalElementStatus.File;
            return IsListable(path) ? LocalElementStatus.Directory : LocalElementStatus.NotExists;
        }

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

        public bool IsEmpty(IBardLocalPath dirPath)
        {
            return Execute(dirPath, () => ListNames(dirPath).Count == 0);
        }

        public string GetMimeType(IBardLocalPath path)
        {
            return Extensions.GetMimeType(path.FullPath);
        }

        public FileAttributes GetAttributes(IBardLocalPath path)
        {
            return IsDirectory(path) ? FileAttributes.Directory : FileAttributes.Normal;
        }

        public string GetName(IBardLocalPath path)
        {
            return path.GetFileName();
        }

        public DateTime GetLastWriteTime(IBardLocalPath path)
        {
            return Execute(path, () =>
            {
                using (FtpWebResponse response = Execute(path.FullPath, WebRequestMethods.Ftp.GetDateTimestamp))
                    return response.LastModified;
            });
        }

        /// <summary>
        /// Null when the path does not exist.
        /// </summary>
        public IFSInfo GetInfo(IBardLocalPath path)
        {
            long length;
            DateTime lastWriteTime;
            if (TryGetFile(path, out length, out lastWriteTime))
                return new FTPFSInfo(path, new FTPRawInfo(path.GetFileName(), false, lastWriteTime, length), lastWriteTime, this);
            if (IsListable(path))
                return new FTPDirectoryInfo(path, new FTPRawInfo(path.GetFileName(), true, DateTime.MinValue, 0), DateTime.MinValue, this);
            return null;
        }

        public IFSInfo[] GetFiles(IBardLocalPath path)
        {
            return Execute(path, () =>
            {
                var result = new List<IFSInfo>();
                foreach (string name in ListNames(path))
                {
                    IBardLocalPath child = path.Combine(name);
                    long length;
                    DateTime lastWriteTime;
                    if (TryGetFile(child, out length, out lastWriteTime))
                        result.Add(new FTPFSInfo(child, new FTPRawInfo(name, false, lastWriteTime, length), lastWriteTime, this));
                }
                return result.ToArray();
            });
        }

        public IFSDirectoryInfo[] GetDirectories(IBardLocalPath path)
        {
            return Execute(path, () =>
            {
                var result = new List<IFSDirectoryInfo>();
                foreach (string name in ListNames(path))
                {
                    IBardLocalPath child = path.Combine(name);
                    long length;
                    DateTime lastWriteTime;
                    if (!TryGetFile(child, out length, out lastWriteTime))
                        result.Add(new FTPDirectoryInfo(child, new FTPRawInfo(name, true, DateTime.MinValue, 0), DateTime.MinValue, this));
                }
                return result.ToArray();
            });
        }

        public void Delete(IBardLocalPath path)
        {
            Execute(path, () =>
            {
                LocalElementStatus status = GetStatus(path);
                if (status == LocalElementStatus.File)
                    Execute(path.FullPath, WebRequestMethods.Ftp.DeleteFile).Close();
                else if (status == LocalElementStatus.Directory)
                    Execute(DirectoryUri(path), WebRequestMethods.Ftp.RemoveDirectory).Close();
                return true;
            });
        }

        public void Move(IBardLocalPath oldPath, IBardLocalPath newPath)
        {
            Execute(oldPath, () =>
            {
                FtpWebRequest request = CreateRequest(oldPath.FullPath, WebRequestMethods.Ftp.Rename);
                request.RenameTo = new Uri(newPath.FullPath).AbsolutePath;
                request.GetResponse().Close();
                return true;
            });
        }

        public void CreateFolder(IBardLocalPath path)
        {
            Execute(path, () =>
            {
                Execute(DirectoryUri(path), WebRequestMethods.Ftp.MakeDirectory).Close();
                return true;
            });
        }

        /// <summary>
        /// The file is fetched whole into a temporary file, which is deleted when the stream is
        /// closed; shadow copies do not apply to FTP.
        /// </summary>
        public WorkingCopyHandle GetFileStream(IBardLocalPath sourcePath, VssUsageMode vssMode, Guid destDir, ITransferGroup transferGroup, ITransferToken transferToken)
        {
            return Execute(sourcePath, () =>
            {
                DateTime lastWriteTime = GetLastWriteTime(sourcePath);
                string temporaryFile = Path.Combine(Path.GetTempPath(), destDir.ToString("N") + ".ftp");
                using (FtpWebResponse response = Execute(sourcePath.FullPath, WebRequestMethods.Ftp.DownloadFile))
                using (Stream content = response.GetResponseStream())
                using (var target = new FileStream(temporaryFile, FileMode.Create, FileAccess.Write))
                {
                    content.CopyTo(target);
                }
                Logger.WriteText(_userContext, string.Format("Fetched {0} from FTP", sourcePath.FullPath));
                return new WorkingCopyHandle(new FileStream(temporaryFile, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose), lastWriteTime);
            });
        }

        public void Dispose()
        {
        }
    }

    internal sealed partial class FTPDirectoryInfo
    {
        public FTPDirectoryInfo(IBardLocalPath localPath, FTPRawInfo rawInfo, DateTime lastModTime, ISourceConnection connection)
            : base(localPath, rawInfo, lastModTime, connection)
        {
        }
    }

    internal sealed partial class FTPRawInfo
    {
        public FTPRawInfo(string name, bool isDirectory, DateTime lastWriteTime, long length)
        {
            SetName(name);
            SetIsDirectory(isDirectory);
            SetLastWriteTime(lastWriteTime);
            SetLength(length);
        }
    }
}
