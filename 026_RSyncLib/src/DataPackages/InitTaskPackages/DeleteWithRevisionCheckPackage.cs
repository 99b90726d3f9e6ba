using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Deletes an element if the server still has the revision the client saw. Body: the Int64
    /// element id, then the Int64 revision.
    /// </summary>
    public class DeleteWithRevisionCheckPackage : DataPackage
    {
        private readonly long elementId;
        private readonly long revision;

        public DeleteWithRevisionCheckPackage(RawPackage package) : base(PackageTypes.DeleteWithRevisionCheck)
        {
            ThrowIfPackageTypeDiffers(package);

            elementId = package.ReadInt64();
            revision = package.ReadInt64();
        }

        public DeleteWithRevisionCheckPackage(long elementId, long revision) : base(PackageTypes.DeleteWithRevisionCheck)
        {
            this.elementId = elementId;
            this.revision = revision;
        }

        public long ElementId => elementId;
        public long Revision => revision;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(elementId);
            package.WriteInt64(revision);
            return package;
        }
    }
}
