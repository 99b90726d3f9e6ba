using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	/// <summary>
	/// The local configuration holds no such database backup task.
	/// </summary>
	[Serializable]
	public class DatabaseBackupInfoNotFoundException : SQLServerBackupException
	{
		public DatabaseBackupInfoNotFoundException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}

		protected DatabaseBackupInfoNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
