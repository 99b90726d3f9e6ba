/// <summary>
/// Overwrites cryptedData in place and returns that same array. Each byte is XORed with key[1], a
/// keystream byte, and the previous input byte plus 3. A generator seeded from key[0], key[2],
/// key[1] and the length yields two keystream bytes per step, so key needs at least three bytes.
/// </summary>
internal static class KeystreamCipher
{
    public static byte[] ApplyKeystream(byte[] key, byte[] cryptedData)
    {
        int dataLength = cryptedData.Length;
        byte _keyIx = (byte)(dataLength + 11 ^ key[1] + 7);
        uint _rndIx = ((uint)key[0] | (uint)key[2] << 8) + ((uint)_keyIx << 3);
        ushort rndValue = 0;

        for (int i = 0; i < dataLength; ++i)
        {
            if ((i & 0x1) == 0)
            {
                _rndIx = (_rndIx * 214013) + 2531011;
                rndValue = (ushort)(_rndIx >> 16);
            }
            byte keyChar = (byte)rndValue;
            rndValue = (ushort)(rndValue >> 8);
            byte tmpC = cryptedData[i];
            cryptedData[i] = (byte)(tmpC ^ key[1] ^ ((_keyIx + 3) ^ keyChar));
            _keyIx = tmpC;
        }

        return cryptedData;
    }
}
