/*
 * Serializable struct of mostly public fields for log-on results: identity strings and hashes,
 * session id, feature flags and limits, and server address arrays. IsPartner is the only property.
 * Copying the struct shares the arrays and homeDirPath between copies. In the default value every
 * string and array is null.
 */
using System;
using RalvoRix.Paths;

namespace JalraNia.RemoteCommunication
{
	[Serializable]
	public struct LogOnReturnInformation
	{
		public string SystemLogin;

		public string UserEmail;

		public string SSOUserHash;

		public string UserHash;

		public string ProfileHash;

		public bool IsCorporate;

		public bool IsAdmin;

		public bool VersioningAvailable;

		public bool DatabaseBackupAvailable;

		public bool CompressionAvaliable;

		public string SessionId;

		/// <summary>
		/// This and the other two address arrays can be null or empty; nothing here fills or checks
		/// them.
		/// </summary>
		public string[] RSyncAddresses;

		public string[] WSAddresses;

		public string[] QSAddresses;

		/// <summary>
		/// Reference-type field, so copies of the struct point to the same path object.
		/// </summary>
		public IBardVisualRemotePath homeDirPath;

		public bool EncryptionAvailable;

		public bool TwowaySyncAvailable;

		public bool BackupAvailable;

		public bool NetworkLocationAvailable;

		public bool APIAvailable;

		public long MaxFilesize;

		public int MaxScheduleAmount;

		public short VersionLimit;

		private bool is_partner;

		public bool IsPartner
		{
			get => is_partner;
			set => is_partner = value;
		}
	}
}
