using System;
using System.IO;
using System.Linq;

namespace Welvetix.SmartTracing
{
    /// <summary>
    /// Write-only stream over a set of files "base.yyyyMMdd.ext" in one directory: each day writes
    /// to its own file, obtained through the StreamObtainer. When a file is opened, the set is
    /// trimmed to the newest maxFiles files and files older than maxAge are deleted.
    /// </summary>
    public class RotatingStream : Stream
    {
        private readonly object _lock = new object();
        private readonly StreamObtainer _obtainer;
        private readonly int _maxFiles;
        private readonly TimeSpan _maxAge;
        private readonly string _directory;
        private readonly string _baseName;
        private readonly string _extension;
        private Stream _current;
        private DateTime _currentDay;

        public RotatingStream(StreamObtainer obtainer, int maxFiles, TimeSpan maxAge, string directory, string baseName, string extension)
        {
            _obtainer = obtainer;
            _maxFiles = maxFiles;
            _maxAge = maxAge;
            _directory = directory;
            _baseName = baseName;
            _extension = extension;
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (_lock)
            {
                DateTime today = DateTime.Now.Date;
                if (_current == null || today != _currentDay)
                {
                    if (_current != null)
                        _current.Dispose();
                    Directory.CreateDirectory(_directory);
                    string path = Path.Combine(_directory, string.Format("{0}.{1:yyyyMMdd}.{2}", _baseName, today, _extension));
                    _current = _obtainer(path);
                    _currentDay = today;
                    RemoveOldFiles(path);
                }
                _current.Write(buffer, offset, count);
            }
        }

        private void RemoveOldFiles(string currentPath)
        {
            try
            {
                var files = new DirectoryInfo(_directory).GetFiles(_baseName + ".*." + _extension)
                    .Where(f => !string.Equals(f.FullName, Path.GetFullPath(currentPath), StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(f => f.LastWriteTime)
                    .ToList();
                // The current file counts as one of the kept files.
                foreach (FileInfo file in files.Where((f, i) => i >= _maxFiles - 1 || DateTime.Now - f.LastWriteTime > _maxAge))
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        public override void Flush()
        {
            lock (_lock)
            {
                if (_current != null)
                    _current.Flush();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_lock)
                {
                    if (_current != null)
                        _current.Dispose();
                    _current = null;
                }
            }
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
