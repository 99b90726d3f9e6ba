/*
 * Owns one writer whose stream starts with the command-type byte, and subclasses append to it
 * through GetWriter.
 */
using System.IO;

internal class PidlStreamHolder
{
    private BinaryStreamWriter writer;

    public PidlStreamHolder(byte commandType)
    {
        writer = new BinaryStreamWriter();
        writer.WriteByte(commandType);
    }

    protected BinaryStreamWriter GetWriter()
    {
        return writer;
    }

    public Stream OpenStream()
    {
        Stream ret = writer.GetStream();
        // Rewound so readers see the command byte first.
        ret.Position = 0;
        return ret;
    }
}
