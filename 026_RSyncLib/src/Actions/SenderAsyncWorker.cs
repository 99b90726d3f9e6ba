using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using RSyncLib.Checksums;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

namespace RSyncLib.Actions
{
    /// <summary>
    /// The sending half of the delta transfer, the counterpart of ReceiveAsyncWorker. It reads the
    /// receiver's block size, block count and block checksums, then walks the source with the
    /// rolling weak hash: a window whose weak and strong hashes match a block goes out as a copy of
    /// that block (runs of following blocks as one package), everything else as literal data,
    /// deflated when CompressPackages is set. An empty literal ends the transfer. The MD5 of the
    /// whole source is computed on the way.
    /// </summary>
    class SenderAsyncWorker : AsyncWorker
    {
        #region Protocol

        enum ProtocolPhase
        {
            Unknown = 0,
            Start,
            ReceiveChunkSize,
            ReceiveBlockCount,
            ReceiveChecksums,
        }
        #endregion

        /// <summary>
        /// Largest literal sent in one package; well below the 2 MB frame limit even when deflate
        /// makes the data a little larger.
        /// </summary>
        const int MaxLiteralSize = 64 * 1024;

        const int MaxChunkSize = 2 * 1024 * 1024;

        TraceSource m_source = new TraceSource("RSyncLib.Actions.Sender");
        protected override TraceSource Source { get { return m_source; } }

        readonly Stream m_sourceStream;

        int m_chunkSize;
        long m_blockCount;
        long m_receivedHashes;
        readonly Dictionary<uint, List<HashData>> m_hashes = new Dictionary<uint, List<HashData>>();

        int m_pendingFirstBlock = -1;
        int m_pendingLastBlock = -1;

        bool m_compressPackages;
        byte[] m_md5;

        public SenderAsyncWorker(Stream sourceStream, PackageOrientedStream communicationStream, AsyncCallback callback, object state)
            : base(communicationStream, callback, state)
        {
            m_sourceStream = sourceStream;

            NextPhase = (uint)ProtocolPhase.Start;
        }

        public bool CompressPackages
        {
            get { return m_compressPackages; }
            set { m_compressPackages = value; }
        }

        /// <summary>
        /// MD5 of all the bytes read from the source; set once the transfer has ended.
        /// </summary>
        public byte[] Md5
        {
            get { return m_md5; }
        }

        ProtocolPhase Phase { get { return (ProtocolPhase)CurrentPhase; } set { NextPhase = (uint)value; } }

        protected override void ProcessProtocolInternal(IAsyncResult result)
        {
            switch (Phase)
            {
                default:
                    return; // satisfy C#

                case ProtocolPhase.Start:
                    Phase = ProtocolPhase.ReceiveChunkSize;
                    CommunicationStream.BeginReadPackage(ProcessProtocol, null);
                    return;

                case ProtocolPhase.ReceiveChunkSize:
                    long chunkSize = new NumberValuePackage(CommunicationStream.EndReadPackage(result)).DataSize;
                    if (chunkSize <= 0 || chunkSize > MaxChunkSize)
                        throw new MalformedDataRecievedException("Block size out of range: " + chunkSize);
                    m_chunkSize = (int)chunkSize;

                    Phase = ProtocolPhase.ReceiveBlockCount;
                    CommunicationStream.BeginReadPackage(ProcessProtocol, null);
                    return;

                case ProtocolPhase.ReceiveBlockCount:
                    m_blockCount = new NumberValuePackage(CommunicationStream.EndReadPackage(result)).DataSize;
                    if (m_blockCount < 0)
                        throw new MalformedDataRecievedException("Negative block count received");

                    if (m_blockCount == 0)
                    {
                        SendDelta();
                        CompleteAction(null);
                        return;
                    }

                    Phase = ProtocolPhase.ReceiveChecksums;
                    CommunicationStream.BeginReadPackage(ProcessProtocol, null);
                    return;

                case ProtocolPhase.ReceiveChecksums:
                    var checksums = new ChecksumsListPackage(CommunicationStream.EndReadPackage(result));
                    foreach (var hash in checksums.Hashes)
                    {
                        List<HashData> sameWeakHash;
                        if (!m_hashes.TryGetValue(hash.WeakHash, out sameWeakHash))
                        {
                            sameWeakHash = new List<HashData>();
                            m_hashes.Add(hash.WeakHash, sameWeakHash);
                        }
                        sameWeakHash.Add(hash);
                    }
                    m_receivedHashes += checksums.Hashes.Count;

                    if (m_receivedHashes > m_blockCount)
                        throw new RSyncProtocolException("Receiver sent more checksums than blocks");

                    if (m_receivedHashes == m_blockCount)
                    {
                        SendDelta();
                        CompleteAction(null);
                        return;
                    }

                    CommunicationStream.BeginReadPackage(ProcessProtocol, null);
                    return;
            }
        }

        #region Protocol Sender part

        void SendDelta()
        {
            int chunk = m_chunkSize;
            bool matching = m_hashes.Count > 0;

            using (var md5 = MD5.Create())
            {
                // data[literalStart, pos) is literal not yet sent, data[pos, pos + chunk) the
                // window, data[0, count) what has been read.
                byte[] data = new byte[MaxLiteralSize + 2 * chunk];
                int count = 0;
                int pos = 0;
                int literalStart = 0;
                bool eof = false;
                uint weak = 0;
                bool haveWeak = false;

                while (true)
                {
                    // The window and the byte after it must be in the buffer to roll.
                    if (!eof && count - pos < chunk + 1)
                    {
                        Compact(data, ref count, ref pos, ref literalStart);
                        Fill(md5, data, ref count, ref eof);
                    }

                    if (!matching || count - pos < chunk)
                        break;

                    if (!haveWeak)
                    {
                        weak = WeakHash.ComputeHash(data, pos, chunk);
                        haveWeak = true;
                    }

                    int block = FindBlock(weak, data, pos, chunk);
                    if (block >= 0)
                    {
                        SendLiteral(data, literalStart, pos - literalStart);
                        AddCopy(block);
                        pos += chunk;
                        literalStart = pos;
                        haveWeak = false;
                        continue;
                    }

                    // The source ended right after an unmatched window.
                    if (count - pos == chunk)
                        break;

                    weak = WeakHash.Roll(weak, data[pos], data[pos + chunk], chunk);
                    pos++;

                    if (pos - literalStart >= MaxLiteralSize)
                    {
                        SendLiteral(data, literalStart, pos - literalStart);
                        literalStart = pos;
                    }
                }

                // What is left, and without checksums the whole source, goes out as literal data.
                while (true)
                {
                    while (count - literalStart > 0)
                    {
                        int length = Math.Min(MaxLiteralSize, count - literalStart);
                        SendLiteral(data, literalStart, length);
                        literalStart += length;
                    }

                    if (eof)
                        break;

                    pos = literalStart;
                    Compact(data, ref count, ref pos, ref literalStart);
                    Fill(md5, data, ref count, ref eof);
                }

                FlushCopy();
                CommunicationStream.SendPackage(new WriteFileChunkPackage(new byte[0]));

                md5.TransformFinalBlock(new byte[0], 0, 0);
                m_md5 = md5.Hash;
            }
        }

        static void Compact(byte[] data, ref int count, ref int pos, ref int literalStart)
        {
            if (literalStart == 0)
                return;

            Buffer.BlockCopy(data, literalStart, data, 0, count - literalStart);
            count -= literalStart;
            pos -= literalStart;
            literalStart = 0;
        }

        void Fill(MD5 md5, byte[] data, ref int count, ref bool eof)
        {
            while (!eof && count < data.Length)
            {
                int read = m_sourceStream.Read(data, count, data.Length - count);
                if (read == 0)
                {
                    eof = true;
                }
                else
                {
                    md5.TransformBlock(data, count, read, null, 0);
                    count += read;
                }
            }
        }

        /// <summary>
        /// The index of a receiver block equal to the window, or -1. The block after the pending
        /// copy run is preferred, so that the run grows.
        /// </summary>
        int FindBlock(uint weak, byte[] data, int pos, int chunk)
        {
            List<HashData> candidates;
            if (!m_hashes.TryGetValue(weak, out candidates))
                return -1;

            byte[] strong = StrongHash.ComputeHash(data, pos, chunk);
            int found = -1;
            foreach (var candidate in candidates)
            {
                if (!SameBytes(candidate.StrongHash, strong))
                    continue;

                if (m_pendingFirstBlock >= 0 && candidate.Index == m_pendingLastBlock + 1)
                    return candidate.Index;

                if (found < 0)
                    found = candidate.Index;
            }
            return found;
        }

        static bool SameBytes(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        void AddCopy(int block)
        {
            if (m_pendingFirstBlock >= 0 && block == m_pendingLastBlock + 1)
            {
                m_pendingLastBlock = block;
                return;
            }

            FlushCopy();
            m_pendingFirstBlock = block;
            m_pendingLastBlock = block;
        }

        void FlushCopy()
        {
            if (m_pendingFirstBlock < 0)
                return;

            CommunicationStream.SendPackage(new CopyFileChunkPackage(m_pendingFirstBlock, m_pendingLastBlock));
            m_pendingFirstBlock = -1;
            m_pendingLastBlock = -1;
        }

        /// <summary>
        /// Sends length bytes as one literal package; nothing for no bytes, since an empty literal
        /// ends the transfer.
        /// </summary>
        void SendLiteral(byte[] data, int offset, int length)
        {
            if (length == 0)
                return;

            FlushCopy();

            if (CompressPackages)
            {
                var deflated = new MemoryStream();
                using (var deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
                {
                    deflate.Write(data, offset, length);
                }
                CommunicationStream.SendPackage(new DeflatedWriteFileChunkPackage(deflated.ToArray(), length));
            }
            else
            {
                byte[] literal = new byte[length];
                Buffer.BlockCopy(data, offset, literal, 0, length);
                CommunicationStream.SendPackage(new WriteFileChunkPackage(literal));
            }
        }

        #endregion

        public override string PhaseToString(uint phase)
        {
            return ((ProtocolPhase)phase).ToString();
        }
    }
}
