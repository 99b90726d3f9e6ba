/*
 * Provides a read-only, seekable stream over a file named by an SMB local path, keeping only a
 * position and the length read at construction, and reopening the file for every read. The
 * constructor records the file's last write time and length. Read and ReadByte each run through
 * SmbSourceConnection.ExecuteOnQueue on the WindowsNetworkQueue with the connection's credentials.
 * Each read checks that the write time is unchanged, opens the file, seeks to the stored position,
 * reads, and advances the position. Seek and Position change only the stored offset, without
 * touching the file.
 */
using System;
using System.IO;
using System.Linq;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using LorvaRex;
using LorvaRex.SourceAccess.WindowsNetworkConnections;

internal sealed class SmbFileStream : Stream
{
    WindowsNetworkQueue _q;
    SmbSourceConnection _connection;
    RalvoRix.Paths.LocalPaths.SmbLocalPath _localpath;
    System.IO.FileMode _filemode;
    System.IO.FileShare _fileshare;
    System.IO.FileAccess _fileaccess;
    /// <summary>
    /// Write time seen at construction; each read compares the current write time against it and
    /// throws IOException if they differ, so the cached length and position never apply to changed
    /// content.
    /// </summary>
    DateTime _lastwritetime;
    /// <summary>
    /// Offset kept in memory between reads; it may lie past the length, where reads return 0.
    /// </summary>
    long _localposition;
    /// <summary>
    /// Captured once in the constructor and never refreshed; Length and SeekOrigin.End both use it.
    /// </summary>
    long _filelength;

    public SmbFileStream(SmbSourceConnection connection, WindowsNetworkQueue q, SmbLocalPath localpath, System.IO.FileMode filemode, System.IO.FileAccess fileaccess, System.IO.FileShare fileshare)
    {
        _q = q;
        _localpath = localpath;
        _filemode = filemode;
        _fileshare = fileshare;
        _fileaccess = fileaccess;
        _connection = connection;
        _lastwritetime = System.IO.File.GetLastWriteTime(localpath.FullPath);
        // The file is opened only to measure its length and is closed at once, so no handle stays
        // open between calls.
        using (FileStream fs = File.Open(localpath.FullPath, filemode, fileaccess, fileshare))
        {
            _filelength = fs.Length;
        }
    }

    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
    {
        throw new NotImplementedException();
    }
    public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
    {
        throw new NotImplementedException();
    }

    #region read-write
    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return true; }
    }

    public override bool CanTimeout
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override void SetLength(long value)
    {
        throw new NotImplementedException();
    }

    public override int WriteTimeout
    {
        get
        {
            throw new NotImplementedException();
        }
        set
        {
            throw new NotImplementedException();
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotImplementedException();
    }

    public override void WriteByte(byte value)
    {
        throw new NotImplementedException();
    }

    public override int ReadTimeout
    {
        get
        {
            throw new NotImplementedException();
        }
        set
        {
            throw new NotImplementedException();
        }
    }

    public override int EndRead(IAsyncResult asyncResult)
    {
        throw new NotImplementedException();
    }

    public override void EndWrite(IAsyncResult asyncResult)
    {
        throw new NotImplementedException();
    }
    public override void Flush()
    {
        throw new NotImplementedException();
    }

    public override long Position
    {
        get
        {
            return _localposition;
        }
        set
        {
            // A negative value keeps the current position instead of raising an error, e.g.
            // setting -5 while at 10 seeks to 10.
            Seek(value >= 0 ? value : _localposition, System.IO.SeekOrigin.Begin);
        }
    }
    /// <summary>
    /// Computes a new absolute offset without file access and rejects any negative result, leaving
    /// the position unchanged; with length 100, Seek(-10, End) gives 90, while Seek(-200, End)
    /// throws.
    /// </summary>
    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        if (origin == System.IO.SeekOrigin.Begin)
        {
            if (offset < 0)
            {
                throw new IOException(Resources.ExceptionCodes.Err_1084486931);
            }
            _localposition = offset;
        }
        else if (origin == System.IO.SeekOrigin.Current)
        {
            long l = _localposition + offset;
            if (l < 0)
            {
                throw new IOException(Resources.ExceptionCodes.Err_1084486931);
            }
            _localposition = l;
        }
        else if (origin == System.IO.SeekOrigin.End)
        {
            long l = _filelength + offset;
            if (l < 0)
            {
                throw new IOException(Resources.ExceptionCodes.Err_1084486931);
            }
            _localposition = l;
        }
        return _localposition;
    }
    public override long Length
    {
        get
        {
            return _filelength;
        }
    }

    #region read
    public override int ReadByte()
    {
        // ReadByteInternal does the work; the queue passes it the path.
        return SmbSourceConnection.ExecuteOnQueue<int>(ReadByteInternal, _localpath, _q, _connection.GetCredentials(), true);
    }
    /// <summary>
    /// Reads bytes from the stream.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        return SmbSourceConnection.ExecuteOnQueue<int>(x =>
        {
            int read;
            // Raises the same error as ReadByteInternal when the file changed after this stream
            // was created.
            if (System.IO.File.GetLastWriteTime(_localpath.FullPath) != _lastwritetime)
            {
                throw new IOException(Resources.ExceptionCodes.Err_1084483949);
            }

            using (FileStream fs = File.Open(_localpath.FullPath, _filemode, _fileaccess, _fileshare))
            {
                // Each call opens a fresh handle, so the stored position must be applied before
                // reading.
                fs.Seek(_localposition, System.IO.SeekOrigin.Begin);

                read = fs.Read(buffer, offset, count);
                // The position advances by the bytes actually read; at 95 of 100 with count 10,
                // read is 5 and position becomes 100, and the next call returns 0 and leaves it
                // unchanged.
                if (read > 0)
                {
                    _localposition += read;
                }
            }
            return read;
        }, _localpath, _q, _connection.GetCredentials(), true);
    }
    /// <summary>
    /// Reads a single byte from the current position in the file and updates the localposition
    /// in the stream. 
    /// </summary>
    /// <returns>First byte</returns>
    private int ReadByteInternal(SmbLocalPath path)
    {
        // -1 is returned at end of file and then the position is not advanced.
        int read = -1;
        if (System.IO.File.GetLastWriteTime(_localpath.FullPath) != _lastwritetime)
        {
            throw new IOException(Resources.ExceptionCodes.Err_1084483949);
        }
        using (FileStream fs = File.Open(_localpath.FullPath, _filemode, _fileaccess, _fileshare))
        {
            fs.Seek(_localposition, SeekOrigin.Begin);
            read = fs.ReadByte();
            if (read != -1)
            {
                ++_localposition;
            }
        }
        return read;
    }

    #endregion
    #endregion
    /// <summary>
    /// No handle is kept between reads, so Close has nothing to release.
    /// </summary>
    public override void Close()
    {
        // nothing to do here now
    }
}
