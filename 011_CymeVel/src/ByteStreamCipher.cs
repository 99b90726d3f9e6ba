/*
 * XORs each input byte with a keystream from a linear congruential generator that is seeded from
 * key bytes 0 and 2 and a length-derived check byte, chaining on the previous plaintext byte.
 */
using System.Data.SQLite;

internal static class ByteStreamCipher
{
    public static byte[] Scramble(byte[] m_Key, byte[] m_String)
    {
        // No copy is made: the caller's array is overwritten and returned.
        byte[] XORResult = m_String;
        int _klen = m_Key.Length;
        int _slen = m_String.Length;
        int _pos;

        byte _salt = m_Key[1];

        // Addition binds tighter than XOR, so this is (_slen+11) ^ (_salt+7).
        byte _chk = (byte)(_slen + 11 ^ _salt + 7);

        uint longc = ((uint)m_Key[0] | ((uint)m_Key[2] << 8));

        longc += ((uint)_chk << 3);

        ushort _ronda;

        _ronda = 0;

        for (_pos = 0; _pos < _slen; _pos++)
        {
            // Each generator step gives 16 bits: the low byte goes to the even position and the
            // high byte to the next one.
            if ((_pos & 1) == 0) // es un par, realizar una iteración LC
            {
                longc = (uint)((longc * 214013) + 2531011);
                _ronda = (ushort)(longc >> 16);
            }
            byte _cipherByte = (byte)(_ronda);
            _ronda >>= 8;

            byte _plainchar = XORResult[_pos];
            XORResult[_pos] = (byte)(_plainchar ^ _salt ^ _chk + 3 ^ _cipherByte);
            _chk = _plainchar;
        }

        return XORResult;
    }
}
