/*
 * Carries a single string, the new name, under the ConflictedPackage type.
 */
using System;

namespace RSyncLib.DataPackages
{
    public class RevisionsConflictedPackage : DataPackage
    {
        private readonly string newName;

        public RevisionsConflictedPackage(string newName) : base(PackageTypes.ConflictedPackage)
        {
            this.newName = newName;
        }

        public RevisionsConflictedPackage(RawPackage package) : base(PackageTypes.ConflictedPackage)
        {
            // The payload is read without checking the package type first.
            this.newName = package.ReadString();
        }

        public string NewName => newName;

        internal override RawPackage GetRawPackage()
        {
            var packet = new RawPackage((UInt16)PackageType);
            // newName must be non-null, because WriteString encodes it directly.
            packet.WriteString(newName);
            return packet;
        }
    }
}
