using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Tells the receiver to copy the blocks FirstBlockIndex to LastBlockIndex, both included, from
    /// its basis file. Body: the two Int32 block indexes.
    /// </summary>
    public class CopyFileChunkPackage : DataPackage
    {
        private readonly int firstBlockIndex;

        private readonly int lastBlockIndex;

        public CopyFileChunkPackage(RawPackage package) : base(PackageTypes.CopyFile)
        {
            ThrowIfPackageTypeDiffers(package);

            firstBlockIndex = package.ReadInt32();
            lastBlockIndex = package.ReadInt32();
        }

        public CopyFileChunkPackage(int firstBlockIndex, int lastBlockIndex) : base(PackageTypes.CopyFile)
        {
            this.firstBlockIndex = firstBlockIndex;
            this.lastBlockIndex = lastBlockIndex;
        }

        public int FirstBlockIndex => firstBlockIndex;

        public int LastBlockIndex => lastBlockIndex;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt32(firstBlockIndex);
            package.WriteInt32(lastBlockIndex);
            return package;
        }
    }
}
