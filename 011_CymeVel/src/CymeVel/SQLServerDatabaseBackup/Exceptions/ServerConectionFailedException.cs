using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	/// <summary>
	/// The SQL Server could not be reached or refused the login.
	/// </summary>
	[Serializable]
	public class ServerConectionFailedException : SQLServerBackupException
	{
		public ServerConectionFailedException(string server)
			: this(server, null)
		{
		}

		public ServerConectionFailedException(string server, Exception innerException)
			: base(Language.Resource.DB_ConnectionFailedException, innerException)
		{
			Server = server;
		}

		protected ServerConectionFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public string Server { get; private set; }
	}
}
