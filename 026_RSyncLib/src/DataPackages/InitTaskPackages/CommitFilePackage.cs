using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Two-way synchronization: uploads a changed file over the revision the client last saw.
    /// Body: the Int64 element id, the Int64 revision, the last local modification date (as
    /// DateTime.ToBinary), then the MD5 of the content.
    /// </summary>
    public class CommitFilePackage : DataPackage
    {
        private readonly long elementId;
        private readonly long revision;
        private readonly DateTime lastLocalModificationDate;
        private readonly byte[] md5;

        public CommitFilePackage(RawPackage package) : base(PackageTypes.CommitFile)
        {
            ThrowIfPackageTypeDiffers(package);

            elementId = package.ReadInt64();
            revision = package.ReadInt64();
            lastLocalModificationDate = DateTime.FromBinary(package.ReadInt64());
            md5 = package.ReadBytesArray();
        }

        public CommitFilePackage(long elementId, long revision, DateTime lastLocalModificationDate, byte[] md5) : base(PackageTypes.CommitFile)
        {
            this.elementId = elementId;
            this.revision = revision;
            this.lastLocalModificationDate = lastLocalModificationDate;
            this.md5 = md5;
        }

        public long ElementId => elementId;
        public long Revision => revision;
        public DateTime LastLocalModificationDate => lastLocalModificationDate;
        public byte[] Md5 => md5;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(elementId);
            package.WriteInt64(revision);
            package.WriteInt64(lastLocalModificationDate.ToBinary());
            package.WriteBytesArray(md5);
            return package;
        }
    }
}
