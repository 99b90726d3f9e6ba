using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Removes a synchronization root. Body: the Int64 root id, then the root path.
    /// </summary>
    public class RemoveSynchronizationRootPackage : DataPackage
    {
        private readonly long rootId;
        private readonly string rootPath;

        public RemoveSynchronizationRootPackage(RawPackage package) : base(PackageTypes.RemoveSynchronizationRoot)
        {
            ThrowIfPackageTypeDiffers(package);

            rootId = package.ReadInt64();
            rootPath = package.ReadString();
        }

        public RemoveSynchronizationRootPackage(long rootId, string rootPath) : base(PackageTypes.RemoveSynchronizationRoot)
        {
            this.rootId = rootId;
            this.rootPath = rootPath;
        }

        public long RootId => rootId;
        public string RootPath => rootPath;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt64(rootId);
            package.WriteString(rootPath);
            return package;
        }
    }
}
