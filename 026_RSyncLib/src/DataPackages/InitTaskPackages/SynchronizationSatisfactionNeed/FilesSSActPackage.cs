using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    /// <summary>
    /// Reports that a files transfer group reached its synchronization act. Body: the group id as a
    /// length-prefixed 16-byte array, then the Int64 id of the synchronized folder on the server.
    /// </summary>
    public class FilesSSActPackage : DataPackage
    {
        private readonly Guid projectId;
        private readonly long branchId;

        public FilesSSActPackage(RawPackage package) : base(PackageTypes.FilesSSAct)
        {
            ThrowIfPackageTypeDiffers(package);

            projectId = new Guid(package.ReadBytesArray());
            branchId = package.ReadInt64();
        }

        public FilesSSActPackage(Guid projectId, long branchId) : base(PackageTypes.FilesSSAct)
        {
            this.projectId = projectId;
            this.branchId = branchId;
        }

        public Guid ProjectId => projectId;
        public long BranchId => branchId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(projectId.ToByteArray());
            package.WriteInt64(branchId);
            return package;
        }
    }
}
