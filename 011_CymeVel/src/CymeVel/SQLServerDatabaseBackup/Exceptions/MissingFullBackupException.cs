/*
 * Wraps a caught exception as a SQLServerBackupException whose message always comes from the
 * localized resource SQL_MissingFullBackupMessage.
 */
using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	[Serializable]
	class MissingFullBackupException : SQLServerBackupException
	{
		public MissingFullBackupException(Exception innerException)
			: base(Language.Resource.SQL_MissingFullBackupMessage, innerException)
		{
		}

		/// <summary>
		/// Lets the [Serializable] exception be rebuilt from serialized data by passing that state
		/// to the base.
		/// </summary>
		public MissingFullBackupException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}
	}
}
