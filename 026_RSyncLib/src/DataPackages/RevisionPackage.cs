using System;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The server's revisions after a commit or a two-way update: of the element, of its parent,
    /// and of the parent before the change. Body: three Int64 values in that order.
    /// </summary>
    public class RevisionPackage : DataPackage
    {
        private readonly long revision;
        private readonly long parentRevision;
        private readonly long previousParentRevision;

        public RevisionPackage(RawPackage package) : base(PackageTypes.Revision)
        {
            ThrowIfPackageTypeDiffers(package);

            revision = package.ReadInt64();
            parentRevision = package.ReadInt64();
            previousParentRevision = package.ReadInt64();
        }

        public RevisionPackage(long revision, long parentRevision, long previousParentRevision) : base(PackageTypes.Revision)
        {
            this.revision = revision;
            this.parentRevision = parentRevision;
            this.previousParentRevision = previousParentRevision;
        }

        public long Revision => revision;
        public long ParentRevision => parentRevision;
        public long PreviousParentRevision => previousParentRevision;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(revision);
            package.WriteInt64(parentRevision);
            package.WriteInt64(previousParentRevision);
            return package;
        }
    }
}
