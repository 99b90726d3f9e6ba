/// <summary>
/// Reads a file through NotifyingFileStream and writes each chunk it reads into a second stream, so
/// the mirror receives the file's bytes as they are consumed.
/// </summary>
internal sealed class MirrorFileStream : NotifyingFileStream {
    private System.IO.Stream _mirror;
    public MirrorFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.Stream mirror) : base(path, mode, access) {
        _mirror = mirror;
    }
    public override int Read(byte[] buffer, int offset, int count) {
        int read = base.Read(buffer, offset, count);
        // Copies only the count actually read, so at end of file nothing is written.
        _mirror.Write(buffer, offset, read);
        return read;
    }
}
