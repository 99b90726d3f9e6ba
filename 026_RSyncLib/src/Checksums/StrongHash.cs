using System.Security.Cryptography;

namespace RSyncLib.Checksums
{
    /// <summary>
    /// The strong block checksum of the delta transfer: MD5, checked only when the weak hash of a
    /// block matches.
    /// </summary>
    public static class StrongHash
    {
        public static byte[] ComputeHash(byte[] buffer)
        {
            return ComputeHash(buffer, 0, buffer.Length);
        }

        public static byte[] ComputeHash(byte[] buffer, int offset, int count)
        {
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(buffer, offset, count);
            }
        }
    }
}
