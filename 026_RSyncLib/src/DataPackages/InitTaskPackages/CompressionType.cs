namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// How the file data of an upload request is compressed; sent as one byte by the V6 file
    /// packages.
    /// </summary>
    public enum CompressionType : byte
    {
        Uncompressed = 0,
        GZip = 1,
    }
}
