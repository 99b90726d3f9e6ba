/*
 * Serializable, freely settable permission set: read and write flags for group and others, a group
 * name, an owner name and an IsOwner flag. Nothing links IsOwner to Owner, and no value is
 * checked. A new instance has every flag false and both strings null.
 */
namespace JalraNia.RemoteCommunication
{
	using System;

	[Serializable]
	public class FilePermissions : IFilePermissions
	{
		/// <summary>
		/// These four fields use a different naming style from the underscored fields below, but
		/// they are read and written the same way.
		/// </summary>
		private bool groupRead;
		private bool groupWrite;
		private bool othersRead;
		private bool othersWrite;
		private string _group_name;
		private bool _is_owner;
		private string _owner;

		public bool GroupRead
		{
			get
			{
				return groupRead;
			}
			set
			{
				groupRead = value;
			}
		}

		public bool GroupWrite
		{
			get
			{
				return groupWrite;
			}
			set
			{
				groupWrite = value;
			}
		}

		public bool OthersRead
		{
			get
			{
				return othersRead;
			}
			set
			{
				othersRead = value;
			}
		}

		public bool OthersWrite
		{
			get
			{
				return othersWrite;
			}
			set
			{
				othersWrite = value;
			}
		}

		public string GroupName
		{
			get
			{
				return _group_name;
			}
			set
			{
				_group_name = value;
			}
		}

		public bool IsOwner
		{
			get
			{
				return _is_owner;
			}

			set
			{
				_is_owner = value;
			}
		}

		public string Owner
		{
			get
			{
				return _owner;
			}

			set
			{
				_owner = value;
			}
		}
	}
}
