/// <summary>
/// Transforms data in place with a key and returns the same array.
/// </summary>
internal static class ByteScrambler {
    public static byte[] Scramble(byte[] key, byte[] data) {
        // The key needs at least three bytes; indexes 0, 1 and 2 are read.
        byte keyByte = key[1];
        int length = data.Length;
        // The first chaining byte depends on the data length, so equal inputs of different lengths
        // differ from the first byte on.
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint seed = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
        ushort random = 0;
        for (int i = 0; i < length; i++) {
            // One linear congruential step yields 16 bits, which serve two bytes: low byte first,
            // then high.
            if ((i & 1) == 0) {
                seed = seed * 214013u + 2531011u;
                random = (ushort)(seed >> 16);
            }
            byte randomByte = (byte)random;
            random >>= 8;
            byte current = data[i];
            data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ randomByte);
            // Chains on the input byte, so the pass is not its own inverse.
            previous = current;
        }
        return data;
    }
}
