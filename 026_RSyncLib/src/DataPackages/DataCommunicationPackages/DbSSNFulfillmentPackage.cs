using System;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;

namespace RSyncLib.DataPackages.DataCommunicationPackages
{
    /// <summary>
    /// Reports how a database synchronization ended; the summary of that many bytes follows in
    /// FileDataPackages. Body: the file object id as a length-prefixed 16-byte array, a flag and,
    /// when it is set, the Int64 shared file id, then the outcome byte and the UInt64 summary
    /// length.
    /// </summary>
    public class DbSSNFulfillmentPackage : DataPackage
    {
        private readonly Guid fileObjectId;
        private readonly long? sharedFileId;
        private readonly SSNOutcome outcome;
        private readonly ulong summaryLength;

        public DbSSNFulfillmentPackage(RawPackage package) : base(PackageTypes.DbSSNFulfillment)
        {
            ThrowIfPackageTypeDiffers(package);

            fileObjectId = new Guid(package.ReadBytesArray());
            if (package.ReadBool())
            {
                sharedFileId = package.ReadInt64();
            }
            outcome = (SSNOutcome)package.ReadByte();
            summaryLength = package.ReadUInt64();
        }

        public DbSSNFulfillmentPackage(Guid fileObjectId, long sharedFileId, SSNOutcome outcome, ulong summaryLength)
            : base(PackageTypes.DbSSNFulfillment)
        {
            this.fileObjectId = fileObjectId;
            this.sharedFileId = sharedFileId;
            this.outcome = outcome;
            this.summaryLength = summaryLength;
        }

        public DbSSNFulfillmentPackage(Guid fileObjectId, ulong summaryLength, SSNOutcome outcome)
            : base(PackageTypes.DbSSNFulfillment)
        {
            this.fileObjectId = fileObjectId;
            this.outcome = outcome;
            this.summaryLength = summaryLength;
        }

        public Guid FileObjectId => fileObjectId;
        public long? SharedFileId => sharedFileId;
        public SSNOutcome Outcome => outcome;
        public ulong SummaryLength => summaryLength;

        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);
            package.WriteBytesArray(fileObjectId.ToByteArray());
            package.WriteBool(sharedFileId.HasValue);
            if (sharedFileId.HasValue)
            {
                package.WriteInt64(sharedFileId.Value);
            }
            package.WriteByte((byte)outcome);
            package.WriteUInt64((long)summaryLength);
            return package;
        }
    }
}
