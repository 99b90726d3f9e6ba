// Stand-in for SQL Server Management Objects (SMO), written from its callers (008, 011, 014, 025).
// A backup device file of the stand-in: a media header, then one backup set after another (a new
// set is appended unless the backup initializes the media). A set is its payload, the payload's MD5
// checksum and its header (database, backup type, LSNs, position, ...). The payload of a full
// backup is the database file's bytes; that of a differential backup is every 64 KB extent that
// differs from the differential base, and the file's length.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.SqlServer.Management.Smo
{
    internal sealed class StandInBackupSet
    {
        public const int Full = 1;
        public const int Differential = 5;

        public string DevicePath;
        public Dictionary<string, string> Header;
        public long PayloadOffset;
        public long PayloadLength;
        public byte[] Checksum;

        public string Get(string key)
        {
            string value;
            return Header.TryGetValue(key, out value) ? value : null;
        }

        public long Number(string key) { return StandInText.ToInt(Get(key)); }
        public decimal Lsn(string key) { return StandInText.ToLsn(Get(key)); }
        public Guid Guid(string key) { return StandInText.ToGuid(Get(key)); }
        public DateTime Date(string key) { return StandInText.ToDate(Get(key)); }

        public int BackupType { get { return (int)Number("BackupType"); } }
        public int Position { get { return (int)Number("Position"); } }
        public string DatabaseName { get { return Get("DatabaseName"); } }
        public string LogicalName { get { return Get("LogicalName"); } }
        public string PhysicalName { get { return Get("PhysicalName"); } }
    }

    internal static class StandInMedia
    {
        public const int ExtentSize = 64 * 1024;
        public const int ExtentHashLength = 16;
        static readonly byte[] Magic = Encoding.ASCII.GetBytes("SMOSTANDINMEDIA1");

        #region Reading

        public static List<StandInBackupSet> ReadSets(string path, string statement)
        {
            FileStream stream;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw CannotOpen(path, e, statement);
            }
            using (stream)
                return ReadSets(stream, path, statement);
        }

        public static StandInBackupSet ReadSet(string path, int fileNumber, string statement)
        {
            int position = fileNumber <= 0 ? 1 : fileNumber;
            StandInBackupSet set = ReadSets(path, statement).FirstOrDefault(s => s.Position == position);
            if (set == null)
                throw StandInSqlError.Terminating(3206, string.Format("Cannot find file ID {0} on device '{1}'.", position, path), statement);
            return set;
        }

        static List<StandInBackupSet> ReadSets(Stream stream, string path, string statement)
        {
            var sets = new List<StandInBackupSet>();
            var reader = new BinaryReader(stream, Encoding.UTF8);
            stream.Position = 0;
            byte[] magic = reader.ReadBytes(Magic.Length);
            if (!magic.SequenceEqual(Magic))
                throw Malformed(path, statement);
            while (stream.Position < stream.Length)
            {
                if (stream.Length - stream.Position < 8)
                    throw Malformed(path, statement);
                long payloadLength = reader.ReadInt64();
                long payloadOffset = stream.Position;
                if (payloadLength < 0 || stream.Length - payloadOffset < payloadLength + ExtentHashLength + 4)
                    throw Malformed(path, statement);
                stream.Position = payloadOffset + payloadLength;
                byte[] checksum = reader.ReadBytes(ExtentHashLength);
                int headerLength = reader.ReadInt32();
                if (headerLength < 0 || stream.Length - stream.Position < headerLength)
                    throw Malformed(path, statement);
                string header = Encoding.UTF8.GetString(reader.ReadBytes(headerLength));
                sets.Add(new StandInBackupSet
                {
                    DevicePath = path,
                    Header = StandInText.Parse(header),
                    PayloadOffset = payloadOffset,
                    PayloadLength = payloadLength,
                    Checksum = checksum,
                });
            }
            return sets;
        }

        /// <summary>Reads the set's payload again and compares it with the checksum written with it.</summary>
        public static void VerifyChecksum(StandInBackupSet set, string statement)
        {
            using (var stream = new FileStream(set.DevicePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var md5 = MD5.Create())
            {
                stream.Position = set.PayloadOffset;
                var buffer = new byte[ExtentSize];
                long left = set.PayloadLength;
                while (left > 0)
                {
                    int read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                    if (read <= 0)
                        throw Malformed(set.DevicePath, statement);
                    md5.TransformBlock(buffer, 0, read, null, 0);
                    left -= read;
                }
                md5.TransformFinalBlock(buffer, 0, 0);
                if (!md5.Hash.SequenceEqual(set.Checksum))
                    throw StandInSqlError.Terminating(3183, string.Format(
                        "RESTORE detected an error on page (1:{0}) in database \"{1}\" as read from the backup set.",
                        set.PayloadLength / 8192, set.DatabaseName), statement);
            }
        }

        /// <summary>Writes a full backup's payload as the database file (created or overwritten).</summary>
        public static void RestoreFull(StandInBackupSet set, string targetPath, Action<long, long> progress)
        {
            using (var media = new FileStream(set.DevicePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var target = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                media.Position = set.PayloadOffset;
                var buffer = new byte[ExtentSize];
                long done = 0;
                while (done < set.PayloadLength)
                {
                    int read = media.Read(buffer, 0, (int)Math.Min(buffer.Length, set.PayloadLength - done));
                    if (read <= 0)
                        throw new EndOfStreamException();
                    target.Write(buffer, 0, read);
                    done += read;
                    progress(done, set.PayloadLength);
                }
            }
        }

        /// <summary>Writes a differential backup's extents over the database file and sets its length.</summary>
        public static void RestoreDifferential(StandInBackupSet set, string targetPath, Action<long, long> progress)
        {
            using (var media = new FileStream(set.DevicePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var target = new FileStream(targetPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
            {
                media.Position = set.PayloadOffset;
                var reader = new BinaryReader(media);
                int extentSize = reader.ReadInt32();
                var buffer = new byte[extentSize];
                long index;
                while ((index = reader.ReadInt64()) >= 0)
                {
                    int length = reader.ReadInt32();
                    if (reader.Read(buffer, 0, length) != length)
                        throw new EndOfStreamException();
                    target.Position = index * extentSize;
                    target.Write(buffer, 0, length);
                    progress(media.Position - set.PayloadOffset, set.PayloadLength);
                }
                target.SetLength(reader.ReadInt64());
                progress(set.PayloadLength, set.PayloadLength);
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes one backup set on the device: appended after the sets already there, or on fresh
        /// media when initialize is set or the file does not exist. On failure the device is left as
        /// it was. Returns the set's position.
        /// </summary>
        public static int Write(string path, bool initialize, string statement,
            Action<PayloadWriter> writePayload, Func<int, long, IEnumerable<KeyValuePair<string, string>>> header)
        {
            bool append = !initialize && File.Exists(path);
            FileStream stream;
            try
            {
                stream = new FileStream(path, append ? FileMode.Open : FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw CannotOpen(path, e, statement);
            }
            using (stream)
            {
                int position = 1;
                if (append)
                    position = ReadSets(stream, path, statement).Count + 1;
                else
                    stream.Write(Magic, 0, Magic.Length);
                long start = stream.Length;
                stream.Position = start;
                try
                {
                    var writer = new BinaryWriter(stream, Encoding.UTF8);
                    writer.Write(0L);
                    var payload = new PayloadWriter(stream);
                    writePayload(payload);
                    long payloadLength = stream.Position - start - 8;
                    stream.Position = start;
                    writer.Write(payloadLength);
                    stream.Position = start + 8 + payloadLength;
                    writer.Write(payload.Finish());
                    byte[] text = Encoding.UTF8.GetBytes(StandInText.Format(header(position, payloadLength)));
                    writer.Write(text.Length);
                    writer.Write(text);
                    writer.Flush();
                }
                catch (IOException e)
                {
                    stream.SetLength(start);
                    throw StandInSqlError.Terminating(3271, string.Format(
                        "A nonrecoverable I/O error occurred on file \"{0}:\" {1}({2}).", path, e.HResult & 0xFFFF, e.Message), statement);
                }
                catch
                {
                    stream.SetLength(start);
                    throw;
                }
                return position;
            }
        }

        /// <summary>Copies the whole database file and fills map with the hash of each extent.</summary>
        public static void WriteFull(PayloadWriter payload, Stream database, List<byte[]> map, Action<long, long> progress)
        {
            long total = database.Length, done = 0;
            var buffer = new byte[ExtentSize];
            using (var md5 = MD5.Create())
            {
                int read;
                while ((read = ReadExtent(database, buffer)) > 0)
                {
                    payload.Write(buffer, 0, read);
                    map.Add(md5.ComputeHash(buffer, 0, read));
                    done += read;
                    progress(done, Math.Max(total, done));
                }
            }
        }

        /// <summary>Writes each extent whose hash differs from the base map, then the file's length.</summary>
        public static void WriteDifferential(PayloadWriter payload, Stream database, List<byte[]> baseMap, Action<long, long> progress)
        {
            long total = database.Length, done = 0, index = 0;
            var buffer = new byte[ExtentSize];
            payload.Write(ExtentSize);
            using (var md5 = MD5.Create())
            {
                int read;
                while ((read = ReadExtent(database, buffer)) > 0)
                {
                    byte[] hash = md5.ComputeHash(buffer, 0, read);
                    if (index >= baseMap.Count || !baseMap[(int)index].SequenceEqual(hash))
                    {
                        payload.Write(index);
                        payload.Write(read);
                        payload.Write(buffer, 0, read);
                    }
                    index++;
                    done += read;
                    progress(done, Math.Max(total, done));
                }
            }
            payload.Write(-1L);
            payload.Write(done);
        }

        /// <summary>The hash of each extent of a file: the differential map after a restore.</summary>
        public static List<byte[]> HashExtents(string path)
        {
            var map = new List<byte[]>();
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var md5 = MD5.Create())
            {
                var buffer = new byte[ExtentSize];
                int read;
                while ((read = ReadExtent(stream, buffer)) > 0)
                    map.Add(md5.ComputeHash(buffer, 0, read));
            }
            return map;
        }

        static int ReadExtent(Stream stream, byte[] buffer)
        {
            int filled = 0, read;
            while (filled < buffer.Length && (read = stream.Read(buffer, filled, buffer.Length - filled)) > 0)
                filled += read;
            return filled;
        }

        internal sealed class PayloadWriter
        {
            readonly Stream stream;
            readonly MD5 md5 = MD5.Create();

            public PayloadWriter(Stream stream)
            {
                this.stream = stream;
            }

            public void Write(byte[] buffer, int offset, int count)
            {
                stream.Write(buffer, offset, count);
                md5.TransformBlock(buffer, offset, count, null, 0);
            }

            public void Write(long value)
            {
                Write(BitConverter.GetBytes(value), 0, 8);
            }

            public void Write(int value)
            {
                Write(BitConverter.GetBytes(value), 0, 4);
            }

            public byte[] Finish()
            {
                md5.TransformFinalBlock(new byte[0], 0, 0);
                byte[] hash = md5.Hash;
                md5.Dispose();
                return hash;
            }
        }

        #endregion

        static StandInSqlError CannotOpen(string path, Exception e, string statement)
        {
            int code = e is FileNotFoundException ? 2 : e is DirectoryNotFoundException ? 3 : e is UnauthorizedAccessException ? 5 : e.HResult & 0xFFFF;
            return StandInSqlError.Terminating(3201, string.Format(
                "Cannot open backup device '{0}'. Operating system error {1}({2}).", path, code, e.Message), statement);
        }

        static StandInSqlError Malformed(string path, string statement)
        {
            return StandInSqlError.Terminating(3241, string.Format(
                "The media family on device '{0}' is incorrectly formed. SQL Server cannot process this media family.", path), statement);
        }
    }
}
