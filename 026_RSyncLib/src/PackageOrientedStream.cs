using System;
using System.IO;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

namespace RSyncLib
{
    /// <summary>
    /// Frames packages over a stream, usually the connection to the server. Every send goes out
    /// whole and in call order; a received error package is raised as ErrorPackageRecievedException,
    /// and a stream that ends inside a frame as StreamEndedUnexpectedlyException. A package read
    /// with a type other than the expected one fails in the package's constructor with
    /// WrongPackageTypeException.
    /// </summary>
    public class PackageOrientedStream
    {
        private readonly Stream baseStream;

        private readonly object writeLock = new object();

        public PackageOrientedStream(Stream baseStream)
        {
            if (baseStream == null) throw new ArgumentNullException(nameof(baseStream));
            this.baseStream = baseStream;
        }

        public Stream BaseStream => baseStream;

        public void SendPackage(DataPackage package)
        {
            SendRawData(package.GetRawPackage().GetBytesToSend());
        }

        /// <summary>
        /// Writes one whole frame. Every synchronous send goes through here, so a derived stream
        /// can refuse to send.
        /// </summary>
        protected virtual void SendRawData(byte[] data)
        {
            lock (writeLock)
            {
                baseStream.Write(data, 0, data.Length);
                baseStream.Flush();
            }
        }

        /// <summary>
        /// Writes the frame through the stream's asynchronous write and ends that write before it
        /// returns (a failed write is raised here): a stream whose reads and writes share one lock
        /// until EndWrite, as Stream's own BeginWrite (Mono's SslStream), would otherwise hold the next read.
        /// </summary>
        public void SendPackageAsync(DataPackage package)
        {
            byte[] data = package.GetRawPackage().GetBytesToSend();
            lock (writeLock)
                baseStream.EndWrite(baseStream.BeginWrite(data, 0, data.Length, null, null));
        }

        public void SendOk()
        {
            SendPackage(new OperationSuccessfulPackage());
        }

        /// <summary>
        /// The first package of every connection: the protocol version as a number value.
        /// </summary>
        public void SendProtocolVersion(int version)
        {
            SendPackage(new NumberValuePackage(version));
        }

        public RawPackage ReadPackage()
        {
            return ThrowIfErrorPackage(new RawPackage(baseStream));
        }

        public IAsyncResult BeginReadPackage(AsyncCallback callback, object state)
        {
            return RawPackage.BeginRead(baseStream, callback, state);
        }

        public RawPackage EndReadPackage(IAsyncResult result)
        {
            return ThrowIfErrorPackage(RawPackage.EndBeginRead(result));
        }

        public void Close()
        {
            baseStream.Close();
        }

        private static RawPackage ThrowIfErrorPackage(RawPackage package)
        {
            if (package.PackageType == (UInt16)PackageTypes.ErrorInfoPackage)
            {
                throw new ErrorPackageRecievedException(new ErrorInfoPackage(package));
            }
            return package;
        }
    }
}
