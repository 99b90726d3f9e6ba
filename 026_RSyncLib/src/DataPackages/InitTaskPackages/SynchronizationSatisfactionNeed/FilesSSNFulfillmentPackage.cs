using System;

namespace RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed
{
    /// <summary>
    /// Reports how a files synchronization ended; the summary of that many bytes follows in
    /// FileDataPackages. Body: the task id as a length-prefixed 16-byte array, a flag and, when it
    /// is set, the Int64 backup id, then the outcome byte and the UInt64 summary length.
    /// </summary>
    public class FilesSSNFulfillmentPackage : DataPackage
    {
        private readonly Guid initTaskOid;
        private readonly long? backupOid;
        private readonly SSNOutcome outcome;
        private readonly ulong summaryLength;

        public FilesSSNFulfillmentPackage(RawPackage package) : base(PackageTypes.FilesSSNFulfillment)
        {
            ThrowIfPackageTypeDiffers(package);

            initTaskOid = new Guid(package.ReadBytesArray());
            if (package.ReadBool())
            {
                backupOid = package.ReadInt64();
            }
            outcome = (SSNOutcome)package.ReadByte();
            summaryLength = package.ReadUInt64();
        }

        public FilesSSNFulfillmentPackage(Guid initTaskOid, long backupOid, SSNOutcome outcome, ulong summaryLength)
            : base(PackageTypes.FilesSSNFulfillment)
        {
            this.initTaskOid = initTaskOid;
            this.backupOid = backupOid;
            this.outcome = outcome;
            this.summaryLength = summaryLength;
        }

        public FilesSSNFulfillmentPackage(Guid initTaskOid, ulong summaryLength, SSNOutcome outcome)
            : base(PackageTypes.FilesSSNFulfillment)
        {
            this.initTaskOid = initTaskOid;
            this.outcome = outcome;
            this.summaryLength = summaryLength;
        }

        public Guid InitTaskOid => initTaskOid;
        public long? BackupOid => backupOid;
        public SSNOutcome Outcome => outcome;
        public ulong SummaryLength => summaryLength;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(initTaskOid.ToByteArray());
            package.WriteBool(backupOid.HasValue);
            if (backupOid.HasValue)
            {
                package.WriteInt64(backupOid.Value);
            }
            package.WriteByte((byte)outcome);
            package.WriteUInt64((long)summaryLength);
            return package;
        }
    }
}
