/// <summary>
/// Scrambles buffer in place and returns the same array. Each byte is XORed with iv[1], with three
/// more than the previous input byte, and with a pseudorandom byte. The generator is seeded from
/// iv[0] and iv[2] and steps every two bytes. iv needs at least three bytes.
/// </summary>
internal static class PayloadTransformer
{
	public static byte[] Transform(byte[] iv, byte[] buffer)
	{
		var keyIv = iv[1];
		var len = buffer.Length;
		var xorKey = (byte)((len + 11) ^ (keyIv + 7));
		var seed = (uint)(iv[0] | (iv[2] << 8)) + ((uint)xorKey << 3);
		ushort rndSeed = 0;
		for (var i = 0; i < len; i++)
		{
			if ((i & 1) == 0)
			{
				seed = (214013 * seed) + 2531011;
				rndSeed = (ushort)(seed >> 16);
			}
			var rndByte = (byte)rndSeed;
			rndSeed >>= 8;
			var source = buffer[i];
			buffer[i] = (byte)(source ^ keyIv ^ (xorKey + 3) ^ rndByte);
			xorKey = source;
		}
		return buffer;
	}
}
