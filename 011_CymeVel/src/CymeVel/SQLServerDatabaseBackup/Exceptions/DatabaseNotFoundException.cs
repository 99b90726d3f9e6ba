using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	/// <summary>
	/// The SQL Server has no database of the task's name.
	/// </summary>
	[Serializable]
	public class DatabaseNotFoundException : SQLServerBackupException
	{
		public DatabaseNotFoundException(string server, string database)
			: base(Language.Resource.DB_DatabaseNotFoundException)
		{
			Server = server;
			Database = database;
		}

		protected DatabaseNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public string Server { get; private set; }

		public string Database { get; private set; }
	}
}
