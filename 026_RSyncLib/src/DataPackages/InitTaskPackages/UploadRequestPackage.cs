/*
 * Holds the metadata of a request to add or overwrite a file or directory, and turns it into a
 * RawPackage or back. The wire layout depends on the package type. The reading constructor and
 * GetRawPackage walk the same three switches in the same order. V2 and V3 types carry name, date,
 * attributes, an optional local path and a status, while other types carry only date and
 * attributes. V2 types carry no encryption byte. Only the V6 file types add a compression byte at
 * the end.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages
{
    public abstract class UploadRequestPackage : DataPackage
    {
        /// <summary>
        /// Stored as the encryption type for V2 packages, whose payload carries no encryption byte.
        /// </summary>
        protected const byte NonEncrypted = 0x00;

        protected const byte Encrypted = 0x01;

        /// <summary>
        /// Null after reading any type outside the V2/V3 group, because those payloads carry no
        /// name.
        /// </summary>
        private string fileName;
        private DateTime lastLocalModificationDate;
        private byte attributes;

        /// <summary>
        /// On the wire this is preceded by a bool flag, and null means the flag is false and no
        /// string follows.
        /// </summary>
        private string localPath;

        private string status;

        private byte encryptionType;

        /// <summary>
        /// Present on the wire only for AddFilePackageV6 and OverwriteFilePackageV6; every other
        /// type reads back as Uncompressed.
        /// </summary>
        private CompressionType compressionType;

        /// <summary>
        /// Fields are read strictly in the order GetRawPackage writes them. Any read past the end
        /// of the payload throws MalformedDataRecievedException from RawPackage's bounds check.
        /// </summary>
        public UploadRequestPackage(PackageTypes type, RawPackage package) : base(type)
        {
            ThrowIfPackageTypeDiffers(package);

            switch (type)
            {
                case PackageTypes.AddFilePackageV2:
                case PackageTypes.OverwriteFilePackageV2:
                case PackageTypes.AddDirectoryPackageV2:
                case PackageTypes.OverwriteDirectoryPackageV2:
                case PackageTypes.AddFilePackageV3:
                case PackageTypes.OverwriteFilePackageV3:
                case PackageTypes.AddDirectoryPackageV3:
                case PackageTypes.OverwriteDirectoryPackageV3:
                    // For AddFilePackageV3 the reads are: Int32-prefixed UTF-8 name, Int64 date,
                    // attribute byte, path flag, optional path, status, and then the encryption
                    // byte from the next switch.
                    this.fileName = package.ReadString();
                    // FromBinary pairs with ToBinary in GetRawPackage, so the DateTime Kind
                    // survives the round trip.
                    this.lastLocalModificationDate = DateTime.FromBinary(package.ReadInt64());
                    this.attributes = package.ReadByte();
                    // The flag tells an absent path apart from an empty string, which would
                    // otherwise encode the same way.
                    var hasLocalPath = package.ReadBool();
                    if (hasLocalPath)
                    {
                        this.localPath = package.ReadString();
                    }
                    this.status = package.ReadString();
                    break;
                default:
                    // Types outside the V2/V3 group, such as the V6 ones, carry no name, path or
                    // status; their payload starts directly with the date.
                    this.fileName = null;
                    this.lastLocalModificationDate = DateTime.FromBinary(package.ReadInt64());
                    this.attributes = package.ReadByte();
                    this.localPath = null;
                    this.status = null;
                    break;
            }


            // Every type except the four V2 ones has an encryption byte right after the fields
            // above.
            switch (type)
            {
                case PackageTypes.AddFilePackageV2:
                case PackageTypes.OverwriteFilePackageV2:
                case PackageTypes.AddDirectoryPackageV2:
                case PackageTypes.OverwriteDirectoryPackageV2:
                    this.encryptionType = NonEncrypted;
                    break;
                default:
                    this.encryptionType = package.ReadByte();
                    break;
            }

            // Only the two V6 file types carry a compression byte; the V6 directory types are not
            // in this case list.
            switch (type)
            {
                case PackageTypes.AddFilePackageV6:
                case PackageTypes.OverwriteFilePackageV6:
                    this.compressionType = (CompressionType)package.ReadByte();
                    break;
                default:
                    this.compressionType = CompressionType.Uncompressed;
                    break;
            }

            if (!Verify())
            {
                throw new ArgumentException("This is not a V2 AddFilePackage");
            }
        }

        /// <summary>
        /// Values are stored as given. Fields that the chosen type does not carry, such as fileName
        /// for a V6 type, are simply not written by GetRawPackage.
        /// </summary>
        public UploadRequestPackage(PackageTypes type, string fileName, DateTime lastLocalModificationDate,
            byte attributes, string localPath, string status, byte encryptionType, CompressionType compressionType)
            : base(type)
        {
            this.fileName = fileName;
            this.lastLocalModificationDate = lastLocalModificationDate;
            this.attributes = attributes;
            this.localPath = localPath;
            this.status = status;
            this.encryptionType = encryptionType;
            this.compressionType = compressionType;

            if (!Verify())
            {
                throw new ArgumentException("This is not a V6 UploadRequestPackage");
            }
        }

        /// <summary>
        /// Writes exactly what the reading constructor reads, in the same order, so the two must
        /// change together.
        /// </summary>
        internal override RawPackage GetRawPackage()
        {
            var package = new RawPackage((UInt16)PackageType);

            // For V2/V3 types fileName and status must be non-null, because WriteString passes
            // them to Encoding.GetBytes.
            switch (PackageType)
            {
                case PackageTypes.AddFilePackageV2:
                case PackageTypes.OverwriteFilePackageV2:
                case PackageTypes.AddDirectoryPackageV2:
                case PackageTypes.OverwriteDirectoryPackageV2:
                case PackageTypes.AddFilePackageV3:
                case PackageTypes.OverwriteFilePackageV3:
                case PackageTypes.AddDirectoryPackageV3:
                case PackageTypes.OverwriteDirectoryPackageV3:

                    package.WriteString(fileName);
                    package.WriteInt64(lastLocalModificationDate.ToBinary());
                    package.WriteByte(attributes);
                    // A null path becomes flag false with nothing after it, which the reader maps
                    // back to null.
                    if (localPath != null)
                    {
                        package.WriteBool(true);
                        package.WriteString(localPath);
                    }
                    else
                    {
                        package.WriteBool(false);
                    }
                    package.WriteString(status);
                    break;
                default:
                    package.WriteInt64(lastLocalModificationDate.ToBinary());
                    package.WriteByte(attributes);
                    break;
            }


            // Mirrors the read side: only V2 types omit the encryption byte.
            switch (PackageType)
            {
                case PackageTypes.AddFilePackageV2:
                case PackageTypes.OverwriteFilePackageV2:
                case PackageTypes.AddDirectoryPackageV2:
                case PackageTypes.OverwriteDirectoryPackageV2:
                    //nothing to write
                    break;
                default:
                    package.WriteByte(encryptionType);
                    break;
            }

            // No default case, because other types have nothing after the encryption byte.
            switch (PackageType)
            {
                case PackageTypes.AddFilePackageV6:
                case PackageTypes.OverwriteFilePackageV6:
                    package.WriteByte((byte)compressionType);
                    break;
            }

            return package;
        }

        private bool Verify()
        {
            return true;
        }

        public string FileName { get => fileName; protected set => fileName = value; }
        public DateTime LastLocalModificationDate => lastLocalModificationDate;
        public byte Attributes => attributes;
        public string LocalPath => localPath;
        public string Status => status;
        public byte EncryptionType => encryptionType;
    }
}
