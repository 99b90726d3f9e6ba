/*
 * Framed binary container in which each package is a 2-byte type, a 4-byte payload length and the
 * payload. A package is either built for sending, with a BinaryWriter over a MemoryStream and
 * GetBytesToSend adding the header, or received. Receiving is synchronous in the stream
 * constructor or asynchronous through BeginRead and EndBeginRead. Typed Read methods then consume
 * the payload through a bounds-checked BinaryReader. Strings and byte arrays are
 * Int32-length-prefixed, strings are UTF-8, and payloads over 2 MB are rejected before allocation.
 */
using RSyncLib.Exceptions;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace RSyncLib.DataPackages
{
    public class RawPackage
    {
        /// <summary>
        /// Payload of a received package, which is an empty array when the length is zero.
        /// </summary>
        private byte[] data;

        /// <summary>
        /// Created only on the receive paths, by the stream constructor and by EndBeginRead, so
        /// Read methods need a received package.
        /// </summary>
        private BinaryReader binaryReader;

        private MemoryStream memStream;
        /// <summary>
        /// Created only by the sending constructor, so the Write methods and GetBytesToSend need a
        /// package built for sending.
        /// </summary>
        private BinaryWriter writer = null;

        private UInt16 type;

        Encoding encoding = new UTF8Encoding();

        public RawPackage(UInt16 packageType)
        {
            this.type = packageType;
            memStream = new MemoryStream();
            writer = new BinaryWriter(memStream, encoding);
        }

        /// <summary>
        /// Blocks until the header and the whole payload have been read, or throws
        /// StreamEndedUnexpectedlyException if the stream ends first.
        /// </summary>
        public RawPackage(Stream inputStream)
        {
            this.type = ReadUInt16(inputStream);

            uint LEN = ReadUInt32(inputStream);

            const int MAX_DATAGRAM_SIZE_LIMIT = 2097152; // 2 MB

            // The check runs before the int cast and allocation. For example, LEN 3,000,000
            // exceeds 2,097,152 and throws, and no value large enough to go negative when cast
            // reaches the cast.
            if (LEN > MAX_DATAGRAM_SIZE_LIMIT)
            {
                throw new MalformedDataRecievedException($"Package with size {LEN} breaks {MAX_DATAGRAM_SIZE_LIMIT} bytes limit");
            }

            int len = (int)LEN; 

            data = ReadBytes(inputStream, len); 

            binaryReader = new BinaryReader(new MemoryStream(data), encoding);
        }

        /// <summary>
        /// Used only by the async path, which sets type in an initializer and fills data and the
        /// reader later.
        /// </summary>
        private RawPackage()
        {
        }

        public UInt16 PackageType
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked. For example, with len 6,
        /// reads returning 4 and then 0 throw. A len of 0 returns an empty array without reading.
        /// </summary>
        private byte[] ReadBytes(Stream inputStream, int len)
        {
            var data = new byte[len];
            int pos = 0;

            while (pos < len)
            {
                int offset = inputStream.Read(data, pos, len - pos);
                pos += offset;

                if (offset == 0 && pos < len)
                {
                    throw new StreamEndedUnexpectedlyException();
                }
            }

            return data;
        }

        private UInt16 ReadUInt16(Stream inputStream)
        {
            // The header fields are decoded with BitConverter, which uses the machine byte order,
            // and GetBytesToSend encodes them the same way.
            return BitConverter.ToUInt16(ReadBytes(inputStream, 2), 0);
        }

        private UInt32 ReadUInt32(Stream inputStream)
        {
            return BitConverter.ToUInt32(ReadBytes(inputStream, 4), 0);
        }

        /// <summary>
        /// Rejects a read that would pass the end of the payload. For example, with Length 10 and
        /// Position 8, ReadInt32 asks for 12 bytes and throws.
        /// </summary>
        private void CheckBufferOverrun(int readLength)
        {
            var baseStream = binaryReader.BaseStream;

            if (readLength + baseStream.Position > baseStream.Length)
            {
                throw new MalformedDataRecievedException($"Internal buffer capacity={baseStream.Length}, position={baseStream.Position}, readLength={readLength}");
            }
        }

        /// <summary>
        /// Inverse of WriteString: an Int32 byte count followed by that many UTF-8 bytes.
        /// </summary>
        internal string ReadString()
        {
            var str = ReadBytesArray();

            return encoding.GetString(str);
        }

        internal byte ReadByte()
        {
            CheckBufferOverrun(1);
            return binaryReader.ReadByte();
        }

        internal byte[] ReadBytesArray()
        {
            // The length prefix is checked against the remaining payload before any bytes are
            // taken.
            int dataLen = ReadInt32();

            CheckBufferOverrun(dataLen);

            return binaryReader.ReadBytes(dataLen);
        }

        internal bool ReadBool()
        {
            CheckBufferOverrun(1);
            return binaryReader.ReadBoolean();
        }

        internal Int16 ReadInt16()
        {
            CheckBufferOverrun(2);
            return binaryReader.ReadInt16();
        }

        internal UInt16 ReadUInt16()
        {
            CheckBufferOverrun(2);
            return binaryReader.ReadUInt16();
        }

        internal Int32 ReadInt32()
        {
            CheckBufferOverrun(4);
            return binaryReader.ReadInt32();
        }

        internal UInt32 ReadUInt32()
        {
            CheckBufferOverrun(4);
            return binaryReader.ReadUInt32();
        }

        internal Int64 ReadInt64()
        {
            CheckBufferOverrun(8);
            return binaryReader.ReadInt64();
        }

        internal UInt64 ReadUInt64()
        {
            CheckBufferOverrun(8);
            return binaryReader.ReadUInt64();
        }

        /// <summary>
        /// Flush comes first so that memStream.Length includes everything the writer has buffered.
        /// </summary>
        internal byte[] GetBytesToSend()
        {
            writer.Flush();

            // Six bytes are the 2-byte type plus the 4-byte length. For example, a payload of one
            // Int64 gives 8 + 6 = 14 bytes in all.
            var arr = new byte[6 + memStream.Length];

            int pos = 0;

            {
                var tmp = BitConverter.GetBytes(PackageType);
                Array.Copy(tmp, 0, arr, pos, tmp.Length);
                pos += tmp.Length;
            }

            {
                var tmp = BitConverter.GetBytes((UInt32)memStream.Length);
                Array.Copy(tmp, 0, arr, pos, tmp.Length);
                pos += tmp.Length;
            }

            {
                var tmp = memStream.ToArray();
                Debug.Assert(tmp.Length == memStream.Length);
                Array.Copy(tmp, 0, arr, pos, tmp.Length);
            }

            return arr;
        }

        /// <summary>
        /// val must be non-null, because it goes straight to Encoding.GetBytes.
        /// </summary>
        internal void WriteString(string val)
        {
            var data = encoding.GetBytes(val);
            WriteBytesArray(data);
        }

        internal void WriteByte(byte data)
        {
            writer.Write(data);
        }

        internal void WriteBool(bool val)
        {
            writer.Write(val);
        }

        /// <summary>
        /// Writes the length prefix that ReadBytesArray expects and checks.
        /// </summary>
        internal void WriteBytesArray(byte[] arr)
        {
            WriteInt32(arr.Length);
            writer.Write(arr);
        }

        internal void WriteInt16(Int16 val)
        {
            writer.Write(val);
        }

        internal void WriteUInt16(UInt16 val)
        {
            writer.Write(val);
        }

        internal void WriteInt32(Int32 val)
        {
            writer.Write(val);
        }

        internal void WriteUInt32(UInt32 val)
        {
            writer.Write(val);
        }

        internal void WriteInt64(Int64 val)
        {
            writer.Write(val);
        }

        internal void WriteUInt64(Int64 val)
        {
            writer.Write(val);
        }

        /// <summary>
        /// Creates a new FixedSizeReader for each call and starts reading exactly 6 header bytes.
        /// The caller passes the returned InternalReadState to EndBeginRead, and the callback runs
        /// once the header and body are both in.
        /// </summary>
        public static IAsyncResult BeginRead(Stream _baseStream, AsyncCallback callback, Object state)
        {
            var _fixedSizeReader = new FixedSizeReader(_baseStream);
            InternalReadState asyncResult = new InternalReadState(callback, state);
            asyncResult.Buffer = new byte[6];
            asyncResult.Reader = _fixedSizeReader;
            _fixedSizeReader.BeginRead(asyncResult.Buffer, 0, asyncResult.Buffer.Length, new AsyncCallback(ReadPackageInfoDataCallback), asyncResult);
            return asyncResult;
        }

        /// <summary>
        /// Runs after the header arrives. It parses the type at offset 0 and the size at offset 2,
        /// enforces the size limit, and then either completes at once for a zero size or starts a
        /// second read for exactly size bytes.
        /// </summary>
        private static void ReadPackageInfoDataCallback(IAsyncResult asyncResult)
        {
            var localResult = asyncResult.AsyncState as InternalReadState;
            try
            {
                localResult.Reader.EndRead(asyncResult);
                localResult.RawPackage = new RawPackage
                {
                    type = BitConverter.ToUInt16(localResult.Buffer, 0)
                };
                UInt32 size = BitConverter.ToUInt32(localResult.Buffer, 2);

                const int MAX_DATAGRAM_SIZE_LIMIT = 2097152; // 2 MB

                if (size > MAX_DATAGRAM_SIZE_LIMIT)
                {
                    // Errors are stored on the result instead of thrown, because this runs on a
                    // callback thread; EndBeginRead rethrows them.
                    localResult.Exception = new MalformedDataRecievedException($"Package with size {size} breaks {MAX_DATAGRAM_SIZE_LIMIT} bytes limit");
                    localResult.Complete();
                    return;
                }

                if (size>0) {
                    localResult.Buffer= new byte[(long)size];
                }
                else
                {
                    localResult.Buffer=null;
                }
            }
            catch (Exception e)
            {
                // Any failure reading or parsing the header is wrapped as IOException with the
                // cause as its inner exception.
                localResult.Exception = new System.IO.IOException("Bad stream state", e);
                localResult.Complete();
                return;
            }

            if (localResult.Buffer != null)
            {
                try
                {
                    localResult.Reader.BeginRead(localResult.Buffer, 0, localResult.Buffer.Length, new AsyncCallback(ReadPackageContentsCallback), localResult);
                }
                catch (Exception e)
                {
                    localResult.Exception = new System.IO.IOException("Bad stream state", e);
                    localResult.Complete();
                    return;
                }
            }
            else
            {
                // A zero-length payload becomes an empty array, so EndBeginRead can still build a
                // reader over it.
                localResult.RawPackage.data = new byte[0];
                localResult.Complete();
            }
        }

        /// <summary>
        /// Complete is reached on both success and failure, so the caller's callback fires in
        /// either case.
        /// </summary>
        private static void ReadPackageContentsCallback(IAsyncResult asyncResult)
        {
            var localResult = asyncResult.AsyncState as InternalReadState;
            try
            {
                localResult.Reader.EndRead(asyncResult);
                localResult.RawPackage.data = localResult.Buffer;

                // The payload now belongs to the RawPackage, so the state object no longer
                // references it.
                localResult.Buffer = null;
                
            }
            catch (Exception e)
            {
                localResult.Exception = new System.IO.IOException("Bad stream state", e);
            }
            localResult.Complete();
        }

        /// <summary>
        /// Does not wait for completion, so call it only after the callback has fired or the wait
        /// handle is signalled; only then are RawPackage and its data set.
        /// </summary>
        public static RawPackage EndBeginRead(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            var result = asyncResult as InternalReadState;
            if (result == null)
            {
                throw new InvalidOperationException();
            }

            if (result.Exception != null)
            {
                throw result.Exception;
            }

            var rawPackage = result.RawPackage;

            // The reader is built here, after the payload is complete, so the Read methods work
            // the same as on the synchronous path.
            rawPackage.binaryReader = new BinaryReader(new MemoryStream(rawPackage.data), Encoding.UTF8);

            return rawPackage;
        }
    }
}
