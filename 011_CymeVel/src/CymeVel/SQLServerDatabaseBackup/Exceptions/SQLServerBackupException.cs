using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	/// <summary>
	/// Base of the errors of the SQL Server database backup feature.
	/// </summary>
	[Serializable]
	public class SQLServerBackupException : Exception
	{
		public SQLServerBackupException(string message)
			: base(message)
		{
		}

		public SQLServerBackupException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected SQLServerBackupException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
