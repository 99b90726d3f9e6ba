using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DatabaseCommonTools;
using JalraNia.CrashRecovery;

namespace CrashRecovery
{
    /// <summary>
    /// Stores the recovery records of the manager in the crash recovery database through DBHelper.
    /// </summary>
    class PersistenceManager : IDisposable
    {
        private readonly DBHelper _dbHelper;

        public PersistenceManager(ISQLiteConnectionProvider connectionProvider, SerializationBinder binder)
        {
            _dbHelper = new DBHelper(connectionProvider, binder);
        }

        /// <summary>
        /// Returns the id of the new record, or null when it was not stored.
        /// </summary>
        public long? SaveNewInfo(ICrashRecoveryInfo info)
        {
            return _dbHelper.Insert(info);
        }

        /// <summary>
        /// Every stored record with its id, in ascending id order.
        /// </summary>
        public ICollection<Pair<ICrashRecoveryInfo, long>> LoadInfoCollection()
        {
            return _dbHelper.GetAllInfo();
        }

        public bool RemoveInfo(long id)
        {
            return _dbHelper.DeleteByID(id);
        }

        /// <summary>
        /// Deletes, in one transaction, the listed records whose behaviour removes them.
        /// </summary>
        public void BatchUpdateRemove(ICollection<Pair<long, BehaviourAfterRecovery>> recoveredItems)
        {
            _dbHelper.DeleteAllMarked(recoveredItems);
        }

        public void Dispose()
        {
            _dbHelper.Dispose();
        }
    }
}
