/*
 * Presents file data that arrives as a series of file data packages as a forward-only, read-only
 * Stream capped at a known file length. Read pulls whole packages into an in-memory buffer until
 * enough unread bytes are present, then copies them out. It advances two positions: the absolute
 * one reported by Position and the buffer offset of the first unread byte. Once more than 1 MiB of
 * the buffer has been consumed, only the unread tail is kept, so memory does not grow with file
 * size.
 */
using System;
using System.IO;
using RSyncLib;
using RSyncLib.DataPackages;

internal sealed class PackageReadStream : Stream
{
    private PackageOrientedStream _sourcePackageStream;
    
    private MemoryStream _memoryStream;
    private long _fileLength;
    
    /// <summary>
    /// Total bytes returned so far; this is what Position reports.
    /// </summary>
    private long _streamPosition;
   
    /// <summary>
    /// Offset in _memoryStream of the first byte not yet returned; bytes before it are already
    /// consumed.
    /// </summary>
    private int _pastStreamPosition;

    public PackageReadStream(PackageOrientedStream ediPackageStream, long fileLength)
    {
        _sourcePackageStream = ediPackageStream;
        _memoryStream = new MemoryStream();
        _fileLength = fileLength;
    }
    #region ReadMask stream methods and properties

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return false; }
    }

    public override void Flush()
    {
        throw new NotSupportedException();
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    public override long Position
    {
        get { return _streamPosition; }
        set { throw new NotSupportedException(); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // Clamps the request to what remains of the file. With length 100, position 90 and count
        // 32, counter is 10. At the end of the file it is 0.
        int counter = (int)(_streamPosition + count <= _fileLength ? count : _fileLength - _streamPosition);
        // Appended package data must go after the bytes already buffered.
        _memoryStream.Seek(0, SeekOrigin.End);

        // Surplus bytes from the last package read stay buffered for the next call.
        while ((_memoryStream.Length - _pastStreamPosition) < counter)
        {
            FileDataPackage fdb = new FileDataPackage(_sourcePackageStream.ReadPackage());
            _memoryStream.Write(fdb.Data, 0, fdb.Data.Length);
        }
       _memoryStream.Seek(_pastStreamPosition, SeekOrigin.Begin);
       int i = _memoryStream.Read(buffer, offset, counter);

        _streamPosition += i;
        _pastStreamPosition += i;

        FlushMemoryFromStreamByLimit();

        return i;
    }

    /// <summary>
    /// For example, after 1,048,600 bytes of a 1,100,000-byte buffer are consumed, the remaining
    /// 51,400 bytes are copied to offset 0 of a new stream. The old stream is then disposed and the
    /// unread offset resets to 0.
    /// </summary>
    private void FlushMemoryFromStreamByLimit()
    {
        const int memoryStreamSize = 1024*1024;

        if(_pastStreamPosition <= memoryStreamSize) return;


        //чистим использованные буфера
        MemoryStream stream = new MemoryStream();
        stream.Write(_memoryStream.GetBuffer(), _pastStreamPosition, (int) (_memoryStream.Length - _pastStreamPosition));
        _pastStreamPosition = 0;

        stream.Position = 0;

        _memoryStream.Close();
        _memoryStream.Dispose();
        _memoryStream = stream;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    #endregion
}
