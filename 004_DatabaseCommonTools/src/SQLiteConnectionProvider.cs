/*
 * Owns one SQLiteConnection for a database file and lends it through connection helpers,
 * serialising their use with a monitor. GetConnectionHelper opens the connection if it is closed
 * and takes the lock, and disposing the helper releases it. Helpers must therefore be disposed on
 * the thread that requested them. Dispose takes the same lock to close and release the connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Threading;

namespace DatabaseCommonTools
{
	public class SQLiteConnectionProvider : ISQLiteConnectionProvider, IDisposable
	{

		#region Constructor

		public SQLiteConnectionProvider( string pathToDatabase )
		{
            this.connectionString	= GenerateConnectionString( pathToDatabase );
			this.connection			= new SQLiteConnection( connectionString );
		}
		#endregion


		#region ISQLiteConnectionProvider

        /// <summary>
        /// Provides connection helper with the GENERIC lock.
        /// </summary>
		public SQLiteConnectionHelper GetConnectionHelper()
		{
            if( connection.State == ConnectionState.Closed )
			{
                connection.Open();
			}
			var connectionHelper = new SQLiteConnectionHelper( connection );
			connectionHelper.Disposed += ( (o2, e2) =>
			{
                System.Threading.Monitor.Exit( syncLock );
            } );
            // A second thread blocks here until the previous helper is disposed, while the thread
            // already holding the lock may re-enter.
            System.Threading.Monitor.Enter( syncLock );

            return connectionHelper;
        }


		#endregion

		#region IDisposable

		public void Dispose()
        {
            System.Threading.Monitor.Enter( syncLock );
            if( connection != null )
			{
				connection.Close();
				connection.Dispose();
				connection = null;
			}
			System.Threading.Monitor.Exit( syncLock );
		}

		#endregion

		#region Private members

        private static string GenerateConnectionString( string path )
        {
            string connectionTemplate	= "Data Source={0};";
            return string.Format( connectionTemplate, path );
		}
		

		private SQLiteConnection    connection;
		private string              connectionString;
        private object              syncLock            = new object();


		#endregion
	}
}
