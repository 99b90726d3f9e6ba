/*
 * Presents an SMB file as a read-only, seekable stream that keeps no handle open between calls.
 * Each Read or ReadByte is a queued task through WindowsNetworkConnection.DoWindowsNetworkTyped
 * with retry enabled. The task reopens the file, seeks to the locally kept position, reads and
 * closes it again. The constructor records the file's length and last write time once. Every read
 * compares the current write time with that baseline, so any change to the file fails the read
 * with an IOException, which the helper rethrows as SourceAccessException.
 */
using System;
using System.IO;
using RalvoRix;
using RalvoRix.Paths.LocalPaths;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections {
    internal class WindowsNetworkStream : Stream {

        /// <summary>
        /// The same queue and connection as the creating WindowsNetworkConnection; the connection
        /// supplies the credentials for each read task.
        /// </summary>
        private WindowsNetworkQueue _queue;
        private WindowsNetworkConnection _connection;
        private SmbLocalPath _path;
        private FileMode _mode;
        private FileShare _share;
        private FileAccess _access;
        /// <summary>
        /// Baseline for the "File has changed during transfer" check in both read methods.
        /// </summary>
        private DateTime _initialWriteTime;

        /// <summary>
        /// The only read cursor, since every read opens a fresh handle. Seek moves it and
        /// successful reads advance it. It has no upper bound, so it can point past _lenght.
        /// </summary>
        private long _position;
        /// <summary>
        /// Set once in the constructor and never refreshed, even if the file grows or shrinks.
        /// </summary>
        private long _lenght;

        public WindowsNetworkStream(WindowsNetworkConnection connection, WindowsNetworkQueue queue, SmbLocalPath path, FileMode fileMode, FileAccess access, FileShare fileShare) {
            _queue = queue;
            _path = path;
            _mode = fileMode;
            _share = fileShare;
            _access = access;
            _connection = connection;
            // Taken before the file is opened for its length; every later read is compared against
            // this value.
            _initialWriteTime = File.GetLastWriteTime(path.FullPath);

            ///We need to obtain length in constructor, because uploader calculates hash (needs fully loaded stream) before uploading to know file extension.
            ///We have to have it here, because access to SMB should be accessed through queue and data is cached there. If file on SMB path would change, queue would purge cached stream.
            using (var realStream = File.Open(path.FullPath, fileMode, access, fileShare)) {
                _lenght = realStream.Length;                
            }            
        }

        
        #region Complementary Read Only for File Ordinarity Sake
        public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
            throw new NotImplementedException();
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state) {
            throw new NotImplementedException();
        }

        public override bool CanRead {
            get { return true; }
        }

        public override bool CanSeek {
            get { return true; }
        }

        public override bool CanTimeout {
            get { return false; }
        }

        public override bool CanWrite {
            get { return false; }
        }

        public override void SetLength(long value) {
            throw new NotImplementedException();
        }

        public override int WriteTimeout {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        public override void Write(byte[] buffer, int offset, int count) {
            throw new NotImplementedException();
        }

        public override void WriteByte(byte value) {
            throw new NotImplementedException();
        }

        public override int ReadTimeout {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        public override int EndRead(IAsyncResult asyncResult) {
            throw new NotImplementedException();
        }

        public override void EndWrite(IAsyncResult asyncResult) {
            throw new NotImplementedException();
        }

        public override void Flush() {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Goes through Seek with SeekOrigin.Begin, so a negative value throws IOException and
        /// leaves the position as it was.
        /// </summary>
        public override long Position {
            get {
                return _position;
            }
            set {
                Seek(value, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Moves only the local cursor and never touches the file. Negative targets throw before
        /// the cursor changes, and targets past the end are accepted. An origin outside the three
        /// handled values leaves the position unchanged and returns it.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin) {
            if (origin == SeekOrigin.Begin) {
                if (offset < 0) {
                    throw new IOException("Seeking before stream origin");
                }
                _position = offset;
            }
            else if (origin == SeekOrigin.Current) {
                // For example, at position 4, Seek(-6, Current) gives -2, which throws; Seek(3,
                // Current) gives 7.
                long nextPosition = _position + offset;
                if (nextPosition < 0) {
                    throw new IOException("Seeking before stream origin");
                }
                _position = nextPosition;
            }
            else if (origin == SeekOrigin.End) {
                // End is taken as length plus offset, so Seek(0, End) on a 10-byte file
                // gives position 10.
                long nextPosition = _lenght + offset;
                if (nextPosition < 0) {
                    throw new IOException("Seeking before stream origin");
                }
                _position = nextPosition;
            }
            
            return _position;
        }

        /// <summary>
        /// The cached value from construction, not a fresh query to the share.
        /// </summary>
        public override long Length {
            get { return _lenght; }
        }


        /// <summary>
        /// At end of file the real stream returns -1 and the cursor stays put, so repeated calls
        /// keep returning -1.
        /// </summary>
        public override int ReadByte() {
            return WindowsNetworkConnection.DoWindowsNetworkTyped(delegate(SmbLocalPath path) {
                // Any difference fails the read, whether the timestamp moved later or earlier.
                if (File.GetLastWriteTime(_path.FullPath) != _initialWriteTime) {
                    throw new IOException("File has changed during transfer.");
                }

                using (var realStream = File.Open(_path.FullPath, _mode, _access, _share)) {
                    // A new handle always starts at 0, so the saved cursor must be restored before
                    // reading.
                    realStream.Seek(_position, SeekOrigin.Begin);
                    var result = realStream.ReadByte();
                    if (result != -1) {
                        ++_position;
                    }
                    return result;
                }
            }, _path, _queue, _connection.ConnectionCredentials, true);
        }

        /// <summary>
        /// May return fewer than count bytes, and 0 at end of file. The cursor moves by the bytes
        /// actually read, so a read of 100 at position 990 in a 1000-byte file returns 10 and
        /// leaves the cursor at 1000.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) {
            return WindowsNetworkConnection.DoWindowsNetworkTyped(delegate(SmbLocalPath path) {
                if (File.GetLastWriteTime(_path.FullPath) != _initialWriteTime) {                    
                    throw new IOException("File has changed during transfer.");
                }
                
                using (var realStream = File.Open(_path.FullPath, _mode, _access, _share)) {
                    realStream.Seek(_position, SeekOrigin.Begin);
                    var read = realStream.Read(buffer, offset, count);
                    if (read > 0) {
                        _position += read;
                    }
                    return read;
                }
            }, _path, _queue, _connection.ConnectionCredentials, true);
        }

        /// <summary>
        /// No handle is held between reads, so Close has nothing to release.
        /// </summary>
        public override void Close() {

        }
    }
}
