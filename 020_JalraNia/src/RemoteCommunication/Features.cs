/*
 * Mutable serializable struct listing feature flags and limits: encryption, two-way sync, backup,
 * network location and API availability, a maximum file size, a maximum schedule amount, a version
 * limit and account details. Because it is a struct, assigning it copies the flags and numbers,
 * but the AccountDetails reference is shared between copies. Changing a copy read from a property
 * does not change the original. Its default value has every flag false, every number zero and
 * AccountDetails null.
 */
using System;

namespace JalraNia.RemoteCommunication
{
	[Serializable]
	public struct Features
	{
		private bool _encryption;

		private bool _twoway_sync;

		private bool _backup;

		private bool _network_location;

		private bool _external_api;

		/// <summary>
		/// Stored as long, so sizes above Int32.MaxValue fit.
		/// </summary>
		private long _max_filesize;

		private int _max_schedule_amount;

		/// <summary>
		/// Stored as short, so the largest limit it can hold is 32767.
		/// </summary>
		private short _version_limit;

		/// <summary>
		/// The only reference-type field, so it is the only value that struct copies share.
		/// </summary>
		private IAccountDetails _account_details;

		public bool EncryptionAvailable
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

		public bool TwowaySyncAvailable
		{
			get
			{
				return _twoway_sync;
			}

			set
			{
				_twoway_sync = value;
			}
		}

		public bool BackupAvailable
		{
			get
			{
				return _backup;
			}

			set
			{
				_backup = value;
			}
		}

		public bool NetworkLocationAvailable
		{
			get
			{
				return _network_location;
			}

			set
			{
				_network_location = value;
			}
		}

		public bool APIAvailable
		{
			get
			{
				return _external_api;
			}

			set
			{
				_external_api = value;
			}
		}

		public long MaxFilesize
		{
			get
			{
				return _max_filesize;
			}

			set
			{
				_max_filesize = value;
			}
		}

		public int MaxScheduleAmount
		{
			get
			{
				return _max_schedule_amount;
			}

			set
			{
				_max_schedule_amount = value;
			}
		}

		public short VersionLimit
		{
			get
			{
				return _version_limit;
			}

			set
			{
				_version_limit = value;
			}
		}

		public IAccountDetails AccountDetails
		{
			get
			{
				return _account_details;
			}

			set
			{
				_account_details = value;
			}
		}
	}
}
