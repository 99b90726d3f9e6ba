/*
 * Carries two Guid lists, pending DB backups and then pending file backups, each written as a
 * count-prefixed Guid array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSyncLib.DataPackages
{
    public class ResponseQuerySSNPackage : DataPackage
    {
        private Guid[] pendingDbBackups;

        private Guid[] pendingFilesBackups;

        public ResponseQuerySSNPackage(RawPackage package) : base(PackageTypes.ResponseQuerySSNPackage)
        {
            ThrowIfPackageTypeDiffers(package);

            // The DB list is read first to match GetRawPackage; swapping the order on one side
            // would swap the two lists.
            SetPendingDbBackups(package.ReadGuidArray());
            SetPendingFilesBackups(package.ReadGuidArray());
        }

        public ResponseQuerySSNPackage(IEnumerable<Guid> pendingDbBackups, IEnumerable<Guid> pendingFilesBackups) : base(PackageTypes.ResponseQuerySSNPackage)
        {
            // ToArray snapshots the enumerables, so later changes to the source collections do not
            // affect the package.
            SetPendingDbBackups(pendingDbBackups.ToArray());
            SetPendingFilesBackups(pendingFilesBackups.ToArray());
        }

        internal override RawPackage GetRawPackage()
        {
            var rawTreeInfoPackage = new RawPackage((UInt16)PackageType);

            rawTreeInfoPackage.WriteGuidArray(PendingDbBackups);
            rawTreeInfoPackage.WriteGuidArray(PendingFilesBackups);

            return rawTreeInfoPackage;
        }

        /// <summary>
        /// The properties return the stored arrays themselves, so changing an element changes what
        /// GetRawPackage sends.
        /// </summary>
        public Guid[] PendingDbBackups => pendingDbBackups;

        private void SetPendingDbBackups(Guid[] newVal)
        {
            this.pendingDbBackups = newVal;
        }

        public Guid[] PendingFilesBackups => pendingFilesBackups;

        private void SetPendingFilesBackups(Guid[] newVal)
        {
            this.pendingFilesBackups = newVal;
        }
    }
}
