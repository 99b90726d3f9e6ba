/*
 * Base for data-access classes that run delegates against a connection from an
 * ISQLiteConnectionProvider. Each Perform method takes a helper from the provider, runs the action
 * on its connection inside a using block and returns the action's result. The transaction variants
 * wrap the action in a transaction that is committed only after it returns. GetAll builds on these
 * to read every row of a parameterless select into a list. Disposing this object disposes the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace DatabaseCommonTools
{
	public class SQLiteActionPerformerHelper : IDisposable
	{
        #region Nested types

        protected delegate void    SimpleDatabaseAction( SQLiteConnection    connection );
        protected delegate void    SimpleTransactionDatabaseAction( SQLiteConnection connection, SQLiteTransaction transaction );
        protected delegate T       DatabaseAction<T>( SQLiteConnection   connection );
        protected delegate T       TransactionDatabaseAction<T>( SQLiteConnection connection, SQLiteTransaction transaction );
        protected delegate void    PrepareSelectAll( SQLiteCommand cmd );
        protected delegate T       ReadSingleItem<T>( SQLiteDataReader reader );

		#endregion

		#region Contructors

		public SQLiteActionPerformerHelper( ISQLiteConnectionProvider connectionProvider )
		{
            this.provider               = connectionProvider;
		}
        #endregion


        #region Protected interface

        protected T PerformSimpleDatabaseAction<T>( DatabaseAction<T> databaseAction )
        {
            T result;
			// The helper is disposed even when the action throws. With SQLiteConnectionProvider,
			// that disposal releases the lock taken when the helper was handed out.
			using( var helper = provider.GetConnectionHelper() )
			{
			    helper.Open();
				result = databaseAction( helper.Connection );
				helper.Close();
			}
            return result;
        }

        protected T PerformTrasactionDatabaseAction<T>( TransactionDatabaseAction<T> databaseAction )
        {
            return PerformSimpleDatabaseAction( connection =>
            {
                using( SQLiteTransaction transaction = connection.BeginTransaction() )
                {
                    var result = databaseAction( connection, transaction );
                    // If the action throws, Commit is skipped and the transaction is disposed
                    // uncommitted, so its changes are rolled back.
                    transaction.Commit();
                    return result;
                }
            } );
        }

        protected void PerfromSimpleVoidDatabaseAction( SimpleDatabaseAction databaseAction )
        {
			using( var helper = provider.GetConnectionHelper() )
			{
			    helper.Open();
				databaseAction( helper.Connection );
				helper.Close();
			}
        }

        protected void PerformTransactionVoidDatabaseAction( SimpleTransactionDatabaseAction databaseAction )
        {
            PerfromSimpleVoidDatabaseAction( connection =>
            {
                using( var transaction = connection.BeginTransaction() )
                {
                    databaseAction( connection, transaction );
                    transaction.Commit();
                }
            } );
        }

        protected ICollection<T> GetAll<T>( PrepareSelectAll prepareSelectAllDelegate, ReadSingleItem<T> readerDelegate )
        {
            // The list is filled inside the callback and returned after the helper is released; an
            // empty result yields an empty list.
            var collection = new List<T>();
            PerfromSimpleVoidDatabaseAction( (connection) =>
            {
                using( var command = connection.CreateCommand() )
                {
                    // The delegate must set a command text that needs no parameters, because none
                    // are given values before execution.
                    prepareSelectAllDelegate( command );
                    using( var reader = CommonDBHelpers.PerformSelectParameterlessQuery( command ) )
                    {
                        while( reader.Read() )
                        {
                            var record = readerDelegate( reader );
                            collection.Add( record );
                        }
                    }
                }
            } );
            return collection;
        }

        public void Dispose()
        {
            // The provider is disposed here, so it must not be shared with objects that still use
            // it.
            provider.Dispose();
        }
        #endregion


        #region Private members

        private readonly ISQLiteConnectionProvider provider;

        #endregion
    }
}
