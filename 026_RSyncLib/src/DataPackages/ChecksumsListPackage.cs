using RSyncLib.Exceptions;
using System;
using System.Collections.Generic;

namespace RSyncLib.DataPackages
{
    /// <summary>
    /// Block checksums of the receiver's basis file. Body: an Int32 count, then per block the Int32
    /// index, the UInt32 weak hash and the strong hash as a length-prefixed byte array.
    /// </summary>
    public class ChecksumsListPackage : DataPackage
    {
        private readonly List<HashData> hashes;

        public ChecksumsListPackage(RawPackage package) : base(PackageTypes.ChecksumsList)
        {
            ThrowIfPackageTypeDiffers(package);

            int count = package.ReadInt32();
            if (count < 0)
            {
                throw new MalformedDataRecievedException("Negative array length received");
            }

            hashes = new List<HashData>();
            for (int i = 0; i < count; i++)
            {
                int index = package.ReadInt32();
                uint weakHash = package.ReadUInt32();
                byte[] strongHash = package.ReadBytesArray();
                hashes.Add(new HashData(index, weakHash, strongHash));
            }
        }

        /// <summary>
        /// The hashes are copied, so the caller may clear its collection after this.
        /// </summary>
        public ChecksumsListPackage(ICollection<HashData> hashes) : base(PackageTypes.ChecksumsList)
        {
            this.hashes = new List<HashData>(hashes);
        }

        public IList<HashData> Hashes => hashes;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteInt32(hashes.Count);
            foreach (var hash in hashes)
            {
                package.WriteInt32(hash.Index);
                package.WriteUInt32(hash.WeakHash);
                package.WriteBytesArray(hash.StrongHash);
            }
            return package;
        }
    }
}
