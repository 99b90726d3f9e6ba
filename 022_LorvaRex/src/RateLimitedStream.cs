/*
 * Wraps another stream and passes synchronous reads and writes through separate bandwidth
 * limiters, each driven by its own rate provider and logger. The wrapper is forward-only: seeking,
 * length and position all throw. Rate meters for both directions are exposed for progress display.
 */
using System;
using System.IO;
using LorvaRex.RSync.TransferRates;

sealed class RateLimitedStream : Stream
{
    private readonly Stream baseStream;
    private readonly BandwidthLimiter readLimiter;
    private readonly BandwidthLimiter writeLimiter;

    /// <summary>
    /// Note the argument order: the write provider comes before the read provider.
    /// </summary>
    public RateLimitedStream(Stream baseStream, RSyncConnectionBase.IntProvider writeRateProvider, RSyncConnectionBase.IntProvider readRateProvider)
    {
        if (baseStream == null)
        {
            throw new ArgumentNullException("baseStream");
        }

        this.baseStream = baseStream;
        readLimiter = new BandwidthLimiter(GlobalTransferRates.downloadNLogWrapper);
        readLimiter.SetTickSource(readRateProvider);
        writeLimiter = new BandwidthLimiter(GlobalTransferRates.uploadNLogWrapper);
        writeLimiter.SetTickSource(writeRateProvider);
    }

    public ITransferRate GetReadTransferRate()
    {
        return readLimiter.GetRateMeter();
    }

    public ITransferRate GetWriteTransferRate()
    {
        return writeLimiter.GetRateMeter();
    }

    public override bool CanRead
    {
        get { return baseStream.CanRead; }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get { return baseStream.CanWrite; }
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    public override long Position
    {
        get { throw new NotSupportedException(); }
        set { throw new NotSupportedException(); }
    }

    public override void Flush()
    {
        baseStream.Flush();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int totalRead = 0;
        // The limiter calls the callback for slices of the requested range. Each call reads into
        // the caller's buffer at the given offset and reports its count. It returns false on a
        // zero-byte read to stop at end of stream.
        readLimiter.TransferThrottled(offset, count, (int chunkOffset, int chunkSize, out int transferred) =>
        {
            int read = baseStream.Read(buffer, chunkOffset, chunkSize);
            transferred = read;
            if (read == 0)
            {
                return false;
            }
            // totalRead adds up every slice, so the caller gets the combined count, which is 0
            // only if the very first read hit end of stream.
            totalRead += read;
            return true;
        });
        return totalRead;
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
        writeLimiter.TransferThrottled(offset, count, (int chunkOffset, int chunkSize, out int transferred) =>
        {
            baseStream.Write(buffer, chunkOffset, chunkSize);
            // Write always consumes the whole slice, so the full slice size is reported as
            // transferred.
            transferred = chunkSize;
            return true;
        });
    }

    public override string ToString()
    {
        return baseStream.ToString();
    }

    /// <summary>
    /// Asynchronous reads go straight to the base stream without passing through readLimiter.
    /// </summary>
    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
    {
        return baseStream.BeginRead(buffer, offset, count, callback, state);
    }

    public override int EndRead(IAsyncResult asyncResult)
    {
        return baseStream.EndRead(asyncResult);
    }
}
