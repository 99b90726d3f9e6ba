/// <summary>
/// Holds a pair of byte arrays as two public, mutable fields.
/// </summary>
internal sealed class ByteBuffers
    {
    public byte[] FirstBuffer;
    public byte[] SecondBuffer;
    }
