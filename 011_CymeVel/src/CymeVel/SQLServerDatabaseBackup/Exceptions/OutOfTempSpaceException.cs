/*
 * Wraps a caught exception as a SQLServerBackupException carrying the fixed localized
 * SQL_OutOfTempSpaceMessage text.
 */
using System;
using System.Runtime.Serialization;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions
{
	[Serializable]
	class OutOfTempSpaceException : SQLServerBackupException
	{
		public OutOfTempSpaceException(Exception innerException)
			: base(Language.Resource.SQL_OutOfTempSpaceMessage, innerException)
		{
		}

		/// <summary>
		/// Deserialization constructor that restores the exception state through the base class.
		/// </summary>
		public OutOfTempSpaceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{

		}
	}
}
