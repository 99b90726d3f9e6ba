namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Literal data compressed with Deflate. Body: the deflated bytes, then the Int32 length of
    /// the data before compression, which the receiver checks after inflating.
    /// </summary>
    public class DeflatedWriteFileChunkPackage : BaseFileChunkPackage
    {
        private readonly int originalChunkSize;

        public DeflatedWriteFileChunkPackage(RawPackage package) : base(PackageTypes.DeflatedWriteFile, package)
        {
            originalChunkSize = package.ReadInt32();
        }

        public DeflatedWriteFileChunkPackage(byte[] deflatedData, int originalChunkSize) : base(PackageTypes.DeflatedWriteFile, deflatedData)
        {
            this.originalChunkSize = originalChunkSize;
        }

        public int OriginalChunkSize => originalChunkSize;

        internal override RawPackage GetRawPackage()
        {
            var package = GetBaseRawPackage();
            package.WriteInt32(originalChunkSize);
            return package;
        }
    }
}
