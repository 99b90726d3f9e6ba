using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    /// <summary>
    /// Reports that a database transfer group reached its synchronization act. Body: the group id as a
    /// length-prefixed 16-byte array, then the Int64 id of the group on the server.
    /// </summary>
    public class DbSSActPackage : DataPackage
    {
        private readonly Guid transferGroupId;
        private readonly long remoteGroupId;

        public DbSSActPackage(RawPackage package) : base(PackageTypes.DbSSAct)
        {
            ThrowIfPackageTypeDiffers(package);

            transferGroupId = new Guid(package.ReadBytesArray());
            remoteGroupId = package.ReadInt64();
        }

        public DbSSActPackage(Guid transferGroupId, long remoteGroupId) : base(PackageTypes.DbSSAct)
        {
            this.transferGroupId = transferGroupId;
            this.remoteGroupId = remoteGroupId;
        }

        public Guid TransferGroupId => transferGroupId;
        public long RemoteGroupId => remoteGroupId;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(transferGroupId.ToByteArray());
            package.WriteInt64(remoteGroupId);
            return package;
        }
    }
}
