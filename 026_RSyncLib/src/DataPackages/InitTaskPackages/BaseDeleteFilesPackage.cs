using RSyncLib.Exceptions;
using System;
using System.Collections.Generic;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    /// <summary>
    /// Base of the requests that act on a set of files. Body: an Int32 count, then each Int64 file
    /// id; the package type selects the operation.
    /// </summary>
    public abstract class BaseDeleteFilesPackage : DataPackage
    {
        private readonly List<long> fileIds;

        protected BaseDeleteFilesPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);

            int count = package.ReadInt32();
            if (count < 0)
            {
                throw new MalformedDataRecievedException("Negative array length received");
            }
            fileIds = new List<long>();
            for (int i = 0; i < count; i++)
            {
                fileIds.Add(package.ReadInt64());
            }
        }

        protected BaseDeleteFilesPackage(PackageTypes type, ICollection<long> fileIds) : base(type)
        {
            this.fileIds = new List<long>(fileIds);
        }

        public IList<long> FileIds => fileIds;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt32(fileIds.Count);
            foreach (var id in fileIds)
            {
                package.WriteInt64(id);
            }
            return package;
        }
    }
}
