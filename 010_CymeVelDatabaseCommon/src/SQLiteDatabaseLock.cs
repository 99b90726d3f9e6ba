/*
 * A lock key bound to one LockableDatabase. AcquireLock queues the key in that database's Locker
 * and blocks until the key is at the head. Dispose releases the key only after it has been
 * acquired, so disposing an unacquired key, or disposing twice, does nothing.
 */
using System;

using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace CymeVel.DatabaseCommon {
	[Serializable]
	public class SQLiteDatabaseLock : IDatabaseLock, IDisposable {
		#region Fields
		private LockableDatabase _database;
		private bool _databaseLocked;
		#endregion
		#region Constructor
		public SQLiteDatabaseLock(LockableDatabase database) {
			this._database = database;
		}
		#endregion
		#region IDatabaseLock Members
		public void AcquireLock() {
			this._database.LockDatabase(this);
			this._databaseLocked = true;
		}
		#endregion

		#region IDisposable Members
		public void Dispose() {
			if (this._database != null && this._databaseLocked) {
				this._database.ReleaseDatabaseLock(this);
				this._databaseLocked = false;
			}
		}
		#endregion
	}
}
