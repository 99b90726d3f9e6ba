using System.IO;

internal sealed partial class BinaryStreamWriter
{
    /// <summary>
    /// Writes into a new memory stream, which GetStream returns.
    /// </summary>
    public BinaryStreamWriter()
        : this(new MemoryStream())
    {
    }

    public void SetState(byte state)
    {
        writer.Write(state);
    }
}
