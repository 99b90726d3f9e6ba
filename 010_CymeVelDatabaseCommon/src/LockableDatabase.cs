/*
 * Serializes database writes by making lock keys take turns in a first-in, first-out queue.
 * PerformDBWriteOperation runs a delegate under a lock. With no key, it creates and locks one and
 * releases it when the delegate finishes. With a caller's key, it acquires that key and leaves the
 * release to the caller. The keys come from GetDatabaseWriteLock as SQLiteDatabaseLock objects
 * bound to this database; their AcquireLock and Dispose call back into LockDatabase and
 * ReleaseDatabaseLock, which go to Locker. ProfileDBHelper declares and binds the shared profile
 * columns on SQLite commands, and ScriptFiles reads script text from embedded resources.
 */
using System;
using System.Threading;

using DatabaseCommonTools;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace CymeVel.DatabaseCommon {
	public class LockableDatabase : ILockableDatabase {
		/// <summary>
		/// Each database instance has one Locker, so every key created for this instance waits in
		/// the same queue.
		/// </summary>
		private readonly Locker _locker = new Locker();
		public LockableDatabase() {
		}

		public delegate void WriteMethod();
		public delegate T WriteMethod<T>();

		#region ILockableDatabase Members
		#region Execute directive with lock DB
		public void PerformDBWriteOperation(IDatabaseLock dbKey, WriteMethod method) {
			// Wraps the void delegate in a lambda that returns a throwaway true, so both overloads
			// share one locking path.
			this.PerformDBWriteOperation<bool>(dbKey, () => { method(); return true; });
		}
		public T PerformDBWriteOperation<T>(IDatabaseLock dbKey, WriteMethod<T> method) {
			if (null == dbKey) {
				// The new key is locked at once, which blocks until it reaches the head of the
				// queue; the using block releases it even if the delegate throws.
				IDatabaseLock key = this.GetDatabaseWriteLock(true);
				using (key) {
					return method();
				}
			} else {
				// The caller's key is acquired but not released here, so the caller must dispose
				// it afterwards. If the key already holds the lock, it is not queued again and
				// this returns at once.
				dbKey.AcquireLock();
				return method();
			}
		}
		#endregion

		public void LockDatabase(IDatabaseLock dbKey) { _locker.Lock(dbKey); }

		public void ReleaseDatabaseLock(IDatabaseLock dbKey) { _locker.Release(dbKey); }

		/// <summary>
		/// With lockImmediately false, the key comes back unlocked, and its Dispose does nothing
		/// until AcquireLock has been called.
		/// </summary>
		public IDatabaseLock GetDatabaseWriteLock(bool lockImmediately) {
			SQLiteDatabaseLock key = new SQLiteDatabaseLock(this);
			if (lockImmediately)
				key.AcquireLock();
			return key;
		}
		#endregion
	}
	#region Locker utility
	public class Locker {
		/// <summary>
		/// The key at the head of the queue holds the lock, and the keys behind it wait in arrival
		/// order.
		/// </summary>
		private System.Collections.Generic.Queue<object> _queueLocks = new System.Collections.Generic.Queue<object>();
		private Object _lock = new Object();

		public Locker() { }

		public void Lock(object lockKey) {
			bool hasLock = false;
			lock (this._lock) {
				// If the key is already in the queue, it is not added again, so a key that holds
				// the lock can lock again without deadlocking on itself.
				if (!this._queueLocks.Contains(lockKey)) {
					this._queueLocks.Enqueue(lockKey);
				}
				// Monitor.Wait gives up _lock while waiting and takes it back on wake, so each
				// pulse makes every waiter check the head again. For example, A holds the lock
				// while B and C wait; Release(A) dequeues A, B finds itself at the head and
				// returns, and C waits again.
				while (true) {
					hasLock = false;
					object key = this._queueLocks.Peek();
					if (key == lockKey) {
						hasLock = true;
						break;
					} else {
						Monitor.Wait(this._lock);
					}
				}
			}
		}
		public void Release(object objectLock) {
			lock (this._lock) {
				// Dequeue removes the head before the check, so a mismatched key still takes the
				// head out of the queue before the exception is thrown. On an empty queue, Dequeue
				// throws InvalidOperationException.
				object objQueue = this._queueLocks.Dequeue();
				if (objQueue != objectLock)
					throw new SynchronizationLockException(Resources.LockIsInvalid);
				// PulseAll rather than Pulse, because only the waiter whose key is now at the head
				// may go on, and any of them could be it.
				Monitor.PulseAll(this._lock);
			}
		}
	}
	#endregion
	#region ProfileDBHelper
	public class ProfileDBHelper {
		/// <summary>
		/// Sets the profile name, named and default flag parameters from the item. The parameters
		/// are looked up by column name, so they must already be declared, for example by
		/// AddCommonParameters.
		/// </summary>
		protected void SetCommonParamrters(System.Data.SQLite.SQLiteCommand insertItemCommand, JalraNia.DataElements.IProfiledItem item) {
			DatabaseCommonTools.CommandBuilders.CommandBuilder.GetParameter(insertItemCommand, DatabaseScriptElementNames.Fields.ProfileNameField).Value = item.Name;
			DatabaseCommonTools.CommandBuilders.CommandBuilder.GetParameter(insertItemCommand, DatabaseScriptElementNames.Fields.IsNamedProfileField).Value = item.IsNamedProfile;
			DatabaseCommonTools.CommandBuilders.CommandBuilder.GetParameter(insertItemCommand, DatabaseScriptElementNames.Fields.IsDefaultProfileField).Value = item.IsNamedProfile ? !item.IsDefaultProfile : false;
		}

		/// <summary>
		/// Declares the same three columns with their database types, so that SetCommonParamrters
		/// can find them later.
		/// </summary>
		protected void AddCommonParameters(DatabaseCommonTools.CommandBuilders.InsertCommandBuilder insertCommandBuilder) {
			insertCommandBuilder.AddParameter(DatabaseScriptElementNames.Fields.ProfileNameField, System.Data.DbType.String);
			insertCommandBuilder.AddParameter(DatabaseScriptElementNames.Fields.IsNamedProfileField, System.Data.DbType.Boolean);
			insertCommandBuilder.AddParameter(DatabaseScriptElementNames.Fields.IsDefaultProfileField, System.Data.DbType.Boolean);
		}

		/// <summary>
		/// Binds the primary key from the item's ProfileId and returns the number of rows deleted,
		/// which is 0 when no row matches.
		/// </summary>
		public int PerformDeleteProfiledItemById(System.Data.SQLite.SQLiteCommand deleteCommand, JalraNia.DataElements.ProfiledItem item) {
			DatabaseCommonTools.CommandBuilders.CommandBuilder.GetParameter(deleteCommand, DatabaseScriptElementNames.Fields.PrimaryKeyField).Value = item.ProfileId;
			return deleteCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Replaces the command text with the formatted default-select script for the given table,
		/// then converts the scalar result to a nullable long.
		/// </summary>
		public long? PerformSelectDefaultId(System.Data.SQLite.SQLiteCommand command, string tableName) {
			command.CommandText = string.Format(DatabaseCommonTools.Properties.ScriptFiles.DatabaseDefaultSelect, tableName);
			return CommonDBHelpers.ConvertDBValue<long?>(command.ExecuteScalar());
		}
	}
	#endregion
}

namespace CymeVel.DatabaseCommon.Properties {
    using System;
    
    
    /// <summary>
    ///  Помощь, управления ресурсами где иницилизируется объект содержащий ресурсы.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ScriptFiles {
        
        /// <summary>
        /// Created on first use and then cached for all later lookups.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this stays null, ResourceManager looks strings up in the thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ScriptFiles() {
        }
        
        /// <summary>
        ///  Получает возвращает кэшированный экземпляр ResourceManager, используемый классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Lookups use this base name inside this class's assembly, so an embedded
                    // resource must exist under that exact name.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IBard.DatabaseCommon.Properties.ScriptFiles", typeof(ScriptFiles).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Заменяет свойство текущего потока CurrentUICulture для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Returns the text stored under the key ScheduleScript in the current Culture;
        /// ResourceManager.GetString gives null if the key is absent.
        /// </summary>
        public static string ScheduleScript {
            get {
                return ResourceManager.GetString("ScheduleScript", resourceCulture);
            }
        }
    }
}
