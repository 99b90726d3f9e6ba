/*
 * Serializable, cloneable description of how a remote file is stored: its encryption type, whether
 * packages are compressed, and an index flag. IsEncrypted is true for any encryption type other
 * than NoEncryption. Clone calls the EncryptionType constructor, so the exact encryption type is
 * kept and not reduced to a yes/no flag. Every field is a value type, so a clone shares nothing
 * with its source.
 */
using System;
using JalraNia.FunctionalSubsystems.Crypt;

namespace JalraNia.RemoteCommunication
{
	[Serializable]
	public partial class RemoteFileDescription : ICloneable
	{
		public RemoteFileDescription(EncryptionType encryption, bool compressPackages, bool index)
		{
			_encryption = encryption;
			_compress_packages = compressPackages;
			_index = index;
		}

		/// <summary>
		/// For callers that only know whether the file is encrypted (database backups).
		/// </summary>
		public RemoteFileDescription(bool encrypted, bool compressPackages, bool index)
			: this(encrypted ? EncryptionType.Aes256 : EncryptionType.NoEncryption, compressPackages, index)
		{
		}

		private EncryptionType _encryption;

		private bool _compress_packages;

		private bool _index;

		public EncryptionType Encryption
		{
			get
			{
				return _encryption;
			}
			set
			{
				_encryption = value;
			}
		}

		public bool CompressPackages
		{
			get
			{
				return _compress_packages;
			}
			set
			{
				_compress_packages = value;
			}
		}

		public bool Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}

		/// <summary>
		/// Example: a description built with true by the bool constructor holds Aes256, so this
		/// returns true.
		/// </summary>
		public bool IsEncrypted => Encryption != EncryptionType.NoEncryption;

		public object Clone()
		{
			return new RemoteFileDescription(Encryption, CompressPackages, Index);
		}
	}
}
