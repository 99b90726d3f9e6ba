using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages
{
    /// <summary>
    /// Moves a synchronization root from one local path to another; the server answers with the
    /// root node id in a NumberValuePackage. Body: the current path, then the target path.
    /// </summary>
    public class MigrateSynchronizationRootPackage : DataPackage
    {
        private readonly string currentRootPath;
        private readonly string targetRootPath;

        public MigrateSynchronizationRootPackage(RawPackage package) : base(PackageTypes.MigrateSynchronizationRoot)
        {
            ThrowIfPackageTypeDiffers(package);

            currentRootPath = package.ReadString();
            targetRootPath = package.ReadString();
        }

        public MigrateSynchronizationRootPackage(string currentRootPath, string targetRootPath) : base(PackageTypes.MigrateSynchronizationRoot)
        {
            this.currentRootPath = currentRootPath;
            this.targetRootPath = targetRootPath;
        }

        public string CurrentRootPath => currentRootPath;
        public string TargetRootPath => targetRootPath;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteString(currentRootPath);
            package.WriteString(targetRootPath);
            return package;
        }
    }
}
