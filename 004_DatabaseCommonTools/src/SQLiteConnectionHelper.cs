/*
 * Lends a connection for one unit of work. Open and Close do nothing, and Dispose only raises the
 * internal Disposed event, which the provider uses to release its lock. The connection itself
 * stays open.
 */
using System;
using System.Data.SQLite;

namespace DatabaseCommonTools
{
	public class SQLiteConnectionHelper : IDisposable
	{
		#region Contructor

		public SQLiteConnectionHelper( SQLiteConnection connection )
		{
			this.connection = connection;
		}

		#endregion

        #region Public properties

        public SQLiteConnection Connection
		{
			get { return connection; }
		}

		internal event EventHandler<EventArgs> Disposed;

		#endregion

		#region Public methods

		public void Open()
		{
		}

		public void Close()
		{
		}
		public void Dispose()
		{
			FireDisposed();
		}
		#endregion

		#region Private members


		private void FireDisposed()
		{
			if( Disposed != null )
			{
				Disposed( null, EventArgs.Empty );
			}
		}

		private SQLiteConnection connection;

		#endregion
	}
}
