namespace RSyncLib.Checksums
{
    /// <summary>
    /// The rolling block checksum of the delta transfer: the low 16 bits are the sum of the bytes,
    /// the high 16 bits the sum of those running sums, both modulo 65536. Roll moves the window one
    /// byte on without reading the block again.
    /// </summary>
    public static class WeakHash
    {
        public static uint ComputeHash(byte[] buffer)
        {
            return ComputeHash(buffer, 0, buffer.Length);
        }

        public static uint ComputeHash(byte[] buffer, int offset, int count)
        {
            uint a = 0;
            uint b = 0;
            for (int i = 0; i < count; i++)
            {
                a += buffer[offset + i];
                b += a;
            }
            return (a & 0xFFFF) | (b << 16);
        }

        /// <summary>
        /// The hash of the window of blockLength bytes that drops removed at its start and takes
        /// added at its end.
        /// </summary>
        public static uint Roll(uint hash, byte removed, byte added, int blockLength)
        {
            uint a = hash & 0xFFFF;
            uint b = hash >> 16;
            a = (a - removed + added) & 0xFFFF;
            b = (b - (uint)blockLength * removed + a) & 0xFFFF;
            return a | (b << 16);
        }
    }
}
