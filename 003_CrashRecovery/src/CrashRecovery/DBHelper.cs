/*
 * Stores crash-recovery objects as BinaryFormatter blobs in one column of a SQLite table, and
 * reads, deletes and inserts them. Each public method builds a delegate over a connection and
 * hands it to a base-class runner while holding a shared lock, so calls on one instance from
 * different threads do not overlap. Reads go through the injected binder so that stored type names
 * can be remapped, while writes serialize without it. Insert returns the new row id, and reads
 * pair each object with its EDID column value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseCommonTools;
using JalraNia.CrashRecovery;
using System.Data.SQLite;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Data;

namespace CrashRecovery
{
    class DBHelper : SQLiteActionPerformerHelper
    {
        const string CRTableName = "CrashRecovery";
        const string CRColumnName = "CrashInfo";
        /// <summary>
        /// Used only when reading, so stored type names can be remapped.
        /// </summary>
        SerializationBinder _serializationBinder;
        /// <summary>
        /// Serializes all database work of this instance.
        /// </summary>
        object _lockObj = new Object();

        public DBHelper(ISQLiteConnectionProvider connectionProvider, SerializationBinder binder)
            : base(connectionProvider)
        {
            _serializationBinder = binder;
        }

        /// <summary>
        /// Commands built here are tied to the caller's transaction, so their statements run inside
        /// it.
        /// </summary>
        private SQLiteCommand CreateCommandWithTransaction(SQLiteConnection connection, SQLiteTransaction transaction)
        {
            SQLiteCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            return command;
        }

        /// <summary>
        /// Returns every stored record paired with its id, in id order. The delegate fills the list
        /// as a side effect, so the list is empty when the table has no rows.
        /// </summary>
        public ICollection<Pair<ICrashRecoveryInfo, long>> GetAllInfo()
        {
            SimpleDatabaseAction action = null;


            List<Pair<ICrashRecoveryInfo, long>> infoList = new List<Pair<ICrashRecoveryInfo, long>>();
            lock (_lockObj)
            {
                if (action == null)
                {
                    action = delegate(SQLiteConnection connection)
                    {
                        using (SQLiteCommand command = CommonDBHelpers.CreateSelectAllOrderByID(connection, CRTableName))
                        {
                            SQLiteDataReader dataReader = CommonDBHelpers.PerformSelectParameterlessQuery(command);


                            // An empty table closes the reader and leaves the list empty.
                            if (dataReader.HasRows)

                                while (dataReader.Read())
                                {
                                    long id;
                                    ICrashRecoveryInfo info = Read(dataReader, out id);
                                    infoList.Add(new Pair<ICrashRecoveryInfo, long>(info, id));
                                }
                            else
                            {
                                dataReader.Close();
                                return;
                            }


                            dataReader.Close();
                        }
                    };

                }
                PerfromSimpleVoidDatabaseAction(action);
            }
            return infoList;
        }

        /// <summary>
        /// Returns true only when exactly one row was deleted, so an id that is not in the table
        /// yields false.
        /// </summary>
        public bool DeleteByID(long id)
        {
            DatabaseAction<bool> action = null;
            lock (_lockObj)
            {
                if (action == null)
                {
                    action = delegate(SQLiteConnection connection)
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            CommonDBHelpers.PrepareDeleteByID(command, CRTableName);
                            return CommonDBHelpers.PerformDeleteByID(command, id) == 1;
                        }
                    };
                }
                return PerformSimpleDatabaseAction(action);
            }
        }

        /// <summary>
        /// Deletes, within one transaction, only the ids flagged RemoveAfterReport, and other
        /// entries stay in the table. One prepared command is reused for each id.
        /// </summary>
        internal void DeleteAllMarked(ICollection<Pair<long, BehaviourAfterRecovery>> removalList)
        {
            SimpleTransactionDatabaseAction action = null;
            lock (_lockObj)
            {

                if (action == null)
                {
                    action = delegate(SQLiteConnection connection, SQLiteTransaction transaction)
                    {
                        using (SQLiteCommand command = CreateCommandWithTransaction(connection, transaction))
                        {
                            CommonDBHelpers.PrepareDeleteByID(command, CRTableName);


                            foreach (Pair<long, BehaviourAfterRecovery> pair in removalList)


                                if (pair.Value == BehaviourAfterRecovery.RemoveAfterReport)
                                    CommonDBHelpers.PerformDeleteByID(command, pair.Key);
                        }
                    };
                }
                PerformTransactionVoidDatabaseAction(action);
            }
        }


      

        /// <summary>
        /// Serialization happens before the lock is taken, so slow formatting does not block other
        /// callers. The method returns the id produced by the batch's SELECT last_insert_rowid().
        /// </summary>
        public long? Insert(ICrashRecoveryInfo info)
        {

            BinaryFormatter formatter = new BinaryFormatter();
            byte[] buffer = GetData(formatter, info);


            DatabaseAction<long?> action = null;

            lock (_lockObj)
            {
                if (action == null)
                {
                    action = delegate(SQLiteConnection connection)
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            PrepareInsertCommand(command);


                            command.Parameters["@info"].Value = buffer;


                            // ExecuteScalar yields the first column of the first result row, which
                            // here is the id from the second statement.
                            return (long?)command.ExecuteScalar();
                        }

                    };
                }
                return PerformSimpleDatabaseAction(action);
            }
        }
        private void PrepareInsertCommand(SQLiteCommand command)
        {
            // The command holds two statements: the insert, then the query for the id it created.
            // Table and column names come from constants, and the blob is passed as a parameter.
            command.CommandText = String.Format("INSERT INTO `{0}` (`{1}`) VALUES ( @info ); SELECT last_insert_rowid(); ", CRTableName, CRColumnName);
            command.Parameters.Add("@info", DbType.Binary);
        }

        /// <summary>
        /// Writes the whole object graph to a memory stream and copies it out as a byte array.
        /// </summary>
        private static byte[] GetData(IFormatter formatter, ICrashRecoveryInfo info)
        {
            MemoryStream buffer = new MemoryStream();
            formatter.Serialize(buffer, info);
            return buffer.ToArray();
        }

        /// <summary>
        /// Rebuilds the object from the CrashInfo blob with the binder attached. The as cast yields
        /// null if the result is not an ICrashRecoveryInfo.
        /// </summary>
        private ICrashRecoveryInfo Read(SQLiteDataReader reader, out long id)
        {
            byte[] buffer = reader[CRColumnName] as byte[];
            id = (long)reader["EDID"];
            MemoryStream memStream = new MemoryStream(buffer);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = _serializationBinder;
            return formatter.Deserialize(memStream) as ICrashRecoveryInfo;
        }
    }


}
