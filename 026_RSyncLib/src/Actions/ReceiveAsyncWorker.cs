/*
 * Rebuilds a stream on the receiving side of a block-checksum exchange. In the Start phase the
 * existing source stream is cut into fixed-size blocks, and their weak and strong hashes are sent
 * to the peer after the block size and count. The worker then reads packages one at a time. Copy
 * packages append whole blocks from the source stream, write packages append literal bytes, and
 * deflated write packages append decompressed bytes, all to the target stream in arrival order.
 * The run ends on a terminating package or an empty write package, and fails once more bytes
 * arrive than MaxFileSize allows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using RSyncLib.Checksums;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

namespace RSyncLib.Actions
{
    class ReceiveAsyncWorker : AsyncWorker
    {
        #region Protocol

        enum ProtocolPhase
        {
            Unknown = 0,
            Start,
            ReceiveAndProcessFileChunkPackages,
        }
        #endregion

        TraceSource m_source = new TraceSource("RSyncLib.Actions.Receiver");
        protected override TraceSource Source {get {return m_source;}}

        readonly Stream m_localRoot;
        readonly Stream m_remoteRoot;

        /// <summary>
        /// Total bytes appended so far; reset before the first read and compared with MaxFileSize
        /// after each package.
        /// </summary>
        long accumulated;
        /// <summary>
        /// The same block size is used for the checksums sent and for turning block indices in copy
        /// packages into offsets.
        /// </summary>
        int m_localChunkSize;
        /// <summary>
        /// Number of whole blocks hashed; copy packages may only name indices below it.
        /// </summary>
        long m_localBlockCount;
        long m_maxFileSize;

        long m_estimatedFileSize;
        bool m_allowCompression;
        int m_fileBufferSize;

        public ReceiveAsyncWorker(Stream localFile, Stream remoteFile, PackageOrientedStream communicationStream, AsyncCallback callback, object state)
            : base(communicationStream, callback, state)
        {
            MaxFileSize = long.MaxValue;
            FileBufferSize = 2048;

            m_localRoot = localFile;
            m_remoteRoot = remoteFile;

            // The first ProcessProtocol call, made from Run, takes this up as CurrentPhase.
            NextPhase = (uint)ProtocolPhase.Start;
        }

        public long MaxFileSize
        {
            get { return m_maxFileSize; }
            set { m_maxFileSize = value; }
        }

        public long EstimatedFileSize
        {
            get { return m_estimatedFileSize; }
            set { m_estimatedFileSize = value; }
        }

        public bool AllowCompression
        {
            get { return m_allowCompression; }
            set { m_allowCompression = value; }
        }

        /// <summary>
        /// Buffer used for reading and writing small chunks
        /// Decreasing values result in large amounts of small accesses
        /// Increasing values result in less accesses, but more time per access
        /// </summary>
        public int FileBufferSize
        {
            get { return m_fileBufferSize; }
            set { m_fileBufferSize = value; }
        }

        /// <summary>
        /// Reading gives the phase now running, but assigning only sets NextPhase, which takes
        /// effect on the next ProcessProtocol call.
        /// </summary>
        ProtocolPhase Phase { get { return (ProtocolPhase)CurrentPhase; } set { NextPhase = (uint)value; } }

        protected override void ProcessProtocolInternal(IAsyncResult result)
        {
            switch (Phase)
            {
                default:
                    return; // satisfy C#

                case ProtocolPhase.Start:
                    SendChecksumsPackages();

                    accumulated = 0;
                    Phase = ProtocolPhase.ReceiveAndProcessFileChunkPackages;
                    // Package length is dynamic
                    CommunicationStream.BeginReadPackage(ProcessProtocol, this);
                    break;

                case ProtocolPhase.ReceiveAndProcessFileChunkPackages:
                    // Phase is not changed here, so each handled package ends by starting another
                    // read that returns to this case.
                    RawPackage package = CommunicationStream.EndReadPackage(result);

                    switch (package.PackageType)
                    {
                        case 5006:
                            accumulated += ProcessCopyFileChunkPackage(new CopyFileChunkPackage(package));
                            break;

                        case 5007:
                            long writtenBytes = ProcessWriteFileChunkPackage(new WriteFileChunkPackage(package));
                            // An empty write package marks the end of the data.
                            if (writtenBytes == 0)
                            {
                                CompleteAction(null);
                                return;
                            }
                            accumulated += writtenBytes;
                            break;

                        case 5680:
                            // Deflated packages are refused unless compression was allowed; the
                            // exception ends the run through ProcessProtocol.
                            if (!AllowCompression)
                                throw new UnauthorizedFeatureUse("Sender sent a compressed write package, but decompression is not allowed");
                            accumulated += ProcessDeflatedWriteFileChunkPackage(new DeflatedWriteFileChunkPackage(package));
                            break;

                        case 5310:
                            CompleteAction(null);
                            return;

                        default:
                            throw new WrongPackageTypeException(package, "ResponseEngine");
                    }

                    // Checked after each package, so the run fails only after the oversized
                    // package's bytes have already been written.
                    if (accumulated > MaxFileSize)
                        throw new RSyncProtocolException("Receiving file is larger than the declared one");

                    CommunicationStream.BeginReadPackage(ProcessProtocol, null);
                    return;
            }
        }

        #region Protocol Receiver part

        void SendChecksumsPackages()
        {
            // Uses the larger of the source length and the estimate, so a short or empty source
            // with a large expected result still gets large blocks.
            m_localChunkSize = GetOptimalLocalFileChunkSize(Math.Max(m_remoteRoot.Length, EstimatedFileSize));
            // Integer division drops a partial tail block: a 10000-byte source with 4096-byte
            // blocks gives 2 hashed blocks, and its last 1808 bytes are never offered for copying.
            long blockCount = m_remoteRoot.Length / m_localChunkSize;
            m_localBlockCount = blockCount;

            byte[] buffer = new byte[m_localChunkSize];
            ICollection<HashData> hashes = new List<HashData>();

            CommunicationStream.SendPackageAsync(new NumberValuePackage((long)m_localChunkSize));
            CommunicationStream.SendPackageAsync(new NumberValuePackage(blockCount));

            for (int i = 0; i < blockCount; ++i)
            {
                int offset = 0;
                int read;
                // Read may return fewer bytes than asked, so it loops until the block is full; a
                // zero read means the stream ended before the counted blocks.
                while (offset < m_localChunkSize)
                {
                    read = m_remoteRoot.Read(buffer, offset, m_localChunkSize - offset);

                    if (read == 0)
                        throw new IOException("File modified while processing");

                    offset += read;
                }

                uint weakHash = WeakHash.ComputeHash(buffer);
                byte[] strongHash = Checksums.StrongHash.ComputeHash(buffer);

                HashData hashData = new HashData(i, weakHash, strongHash);

                hashes.Add(hashData);

                // Hashes are sent in lists of at most 1000 entries; the remainder is sent after
                // the loop.
                if (hashes.Count >= 1000)
                {
                    CommunicationStream.SendPackageAsync(new ChecksumsListPackage(hashes));
                    hashes.Clear();
                }
            }

            if (hashes.Count > 0)
            {
                CommunicationStream.SendPackageAsync(new ChecksumsListPackage(hashes));
            }
        }

        long ProcessCopyFileChunkPackage(CopyFileChunkPackage package)
        {
            // Rejects reversed ranges and ranges past the hashed blocks, so copies only read whole
            // blocks that exist in the source.
            if (package.FirstBlockIndex < 0 || package.LastBlockIndex < package.FirstBlockIndex || package.LastBlockIndex >= m_localBlockCount)
                throw new RSyncProtocolException("Copy package refers to blocks outside of the local file");

            // For blocks 2 to 4 with 4096-byte blocks: offset 8192, length 5*4096-8192 = 12288,
            // which is three blocks.
            long offset = (long)package.FirstBlockIndex * m_localChunkSize;
            long length = ((long)package.LastBlockIndex + 1) * m_localChunkSize - offset;

            AppendStreamContents(m_remoteRoot, offset, length, m_localRoot);
            return length;
        }

        long ProcessWriteFileChunkPackage(WriteFileChunkPackage package)
        {
            byte[] data = package.Data;
            long length = data.Length;
            AppendStreamContents(new MemoryStream(data), 0, length, m_localRoot);
            
            return length;
        }

        long ProcessDeflatedWriteFileChunkPackage(DeflatedWriteFileChunkPackage package)
        {
            byte[] deflated = package.Data;
            MemoryStream stream = new MemoryStream(deflated);
            // Reads exactly OriginalChunkSize decompressed bytes; the DeflateStream is disposed
            // afterwards but leaves the MemoryStream open.
            long writtenTotal = AppendStreamContents(stream, 0, package.OriginalChunkSize, m_localRoot, Decompress, true);
            if (writtenTotal != package.OriginalChunkSize)
                throw new IOException("Could not process a write package from the sender");
            return writtenTotal;
        }

        int GetOptimalLocalFileChunkSize(long totalBytes)
        {
            if (totalBytes == 0)
                return (512 * 1024);

            // Aims at roughly 18000 blocks, rounded up to a power of two from 4 KiB to 512 KiB;
            // 100 MiB gives 104857600 / 18000 = 5825, so 8192.
            long bytesPerSize = totalBytes / 18000;

            if (bytesPerSize < 4096) return 4096;
            if (bytesPerSize < 8192) return 8192;
            if (bytesPerSize < 16384) return 16384;
            if (bytesPerSize < 32768) return 32768;
            if (bytesPerSize < 65536) return 65536;
            if (bytesPerSize < 131072) return 131072;
            if (bytesPerSize < 262144) return 262144;

            return (512 * 1024);
        }

        void AppendStreamContents(Stream targetStream, long targetPosition, long bytesToRead, Stream sourceStream)
        {
            long written = AppendStreamContents(targetStream, targetPosition, bytesToRead,
                sourceStream,
                Nothing, false);

            if (written != bytesToRead)
                throw new IOException(string.Format("Wrote {0}, expected {1}", written, bytesToRead));
        }

        delegate Stream PreProcessor(Stream source);

        /// <summary>
        /// Moves data from a source to a target stream
        /// </summary>
        /// <param name="preProcessor">The stream is piped through this function before transmitting the data</param>
        long AppendStreamContents(Stream targetStream, long targetPosition, long bytesToRead, Stream sourceStream, PreProcessor preProcessor, bool disposePreProcessedStream)
        {
            // Data flows from targetStream, starting at targetPosition, into sourceStream at its
            // current position, so output is appended in call order.
            if (targetStream.Position != targetPosition)
                targetStream.Seek(targetPosition, SeekOrigin.Begin);

            long toRead = bytesToRead;
            byte[] buffer = new byte[FileBufferSize];

            // The wrapper is applied after seeking, so a decompressor starts at the beginning of
            // the packed data.
            Stream pipedTargetStream = preProcessor(targetStream);

            long written = 0;

            int read;
            // Each read asks for at most FileBufferSize bytes and never more than remain; once
            // toRead reaches 0 the request is for 0 bytes, Read returns 0 and the loop ends.
            while ((read = pipedTargetStream.Read(buffer, 0, (int)Math.Min(buffer.Length, toRead))) != 0)
            {
                sourceStream.Write(buffer, 0, read);
                written += read;
                toRead -= read;
            }

            // A zero read before toRead is used up means the input ended early.
            if (toRead != 0)
                throw new IOException("Did not read what expected from the original stream: " + toRead);

            if (written != bytesToRead)
                throw new IOException(string.Format("Wrote {0}, expected {1}", toRead, bytesToRead));

            sourceStream.Flush();

            // Only wrappers made by a preprocessor are closed; with Nothing the piped stream is
            // the input itself, which for copies is the source stream later copies still read.
            if(disposePreProcessedStream)
            {
                pipedTargetStream.Close();
                pipedTargetStream.Dispose();
            }

            return written;
        }

        #endregion

        public override string PhaseToString(uint phase)
        {
            // Gives trace messages phase names instead of numbers.
            return ((ProtocolPhase)phase).ToString();
        }

        static Stream Decompress(Stream pack)
        {
            return new DeflateStream(pack, CompressionMode.Decompress, true);
        }

        static Stream Nothing(Stream source)
        {
            return source;
        }
    }
}
