/*
 * Defines a serializable SQL Server backup failure exception whose equality and hash code depend
 * only on its message text, so two separately thrown instances with the same message compare
 * equal.
 */
using System;
using System.Security.Permissions;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace CymeVel.SQLServerDatabaseBackup.Exceptions {
	[Serializable]
	public class DatabaseBackupFailedException : SQLServerBackupException {
		public DatabaseBackupFailedException(string message, Exception innerException) : base(message, innerException) {
		}

		protected DatabaseBackupFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Compares only Message; the inner exception and stack trace are ignored.
		/// </summary>
		public bool Equals(DatabaseBackupFailedException other) {
			if (ReferenceEquals(null, other)) {
				return false;
			}
			if (ReferenceEquals(this, other)) {
				return true;
			}
			return Equals(other.Message, Message);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) {
				return false;
			}
			if (ReferenceEquals(this, obj)) {
				return true;
			}
			// Exact type match, so a subclass instance with the same message is never equal.
			if (obj.GetType() != typeof (DatabaseBackupFailedException)) {
				return false;
			}
			return Equals((DatabaseBackupFailedException) obj);
		}

		public override int GetHashCode() {
			// A null message hashes to 0.
			return Message != null ? Message.GetHashCode() : 0;
		}
	}
}
