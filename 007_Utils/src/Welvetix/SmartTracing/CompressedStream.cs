using System;
using System.IO;
using System.IO.Compression;

namespace Welvetix.SmartTracing
{
    /// <summary>
    /// Write-only stream that appends what it is given to a file, gzip-compressed. Each opening
    /// adds one gzip member to the file; Flush pushes the buffered data through the compressor.
    /// </summary>
    public class CompressedStream : Stream
    {
        private readonly FileStream _file;
        private readonly GZipStream _zip;
        private readonly BufferedStream _buffer;
        private long _written;

        /// <param name="fileName">The file to append to; it is created when missing.</param>
        /// <param name="bufferSize">Bytes gathered before they go to the compressor.</param>
        public CompressedStream(string fileName, int bufferSize)
        {
            _file = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read);
            _zip = new GZipStream(_file, CompressionMode.Compress, true);
            _buffer = new BufferedStream(_zip, bufferSize);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }

        /// <summary>
        /// Uncompressed bytes written through this stream.
        /// </summary>
        public override long Length { get { return _written; } }

        public override long Position
        {
            get { return _written; }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _buffer.Write(buffer, offset, count);
            _written += count;
        }

        public override void Flush()
        {
            _buffer.Flush();
            _zip.Flush();
            _file.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _buffer.Flush();
                _zip.Dispose();
                _file.Dispose();
            }
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
