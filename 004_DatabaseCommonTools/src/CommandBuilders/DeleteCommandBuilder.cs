/*
 * Builds a DELETE statement for one table, filtered only by an attached where condition. Extra
 * parameters are refused, since a DELETE has no values to set.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class DeleteCommandBuilder : CommandBuilderWithWhereCondition
	{
		#region Constructor

		public DeleteCommandBuilder( string tableName )
		{
			if( tableName == null )
			{
				throw new ArgumentNullException( "Name for alter table cannot be null" );
			}

			this.tableName = tableName;
		}
		#endregion


		#region ICommandBuilder

		public override CommandBuilder AddParameter( string name, DbType type )
		{
			throw new NotSupportedException( "Adding additional parameters is not supported for this builder." );
		}


		public override void BuildCommand( SQLiteCommand command )
		{
			string condition = BuildWhereCondition( command );

			// For table Items this is "DELETE FROM Items " followed by the condition text. With no
			// condition attached it removes every row.
			command.CommandText = string.Format( "DELETE FROM {0} {1}", tableName, condition );
		}
		#endregion

		#region Private members

		private string tableName;

		#endregion
	}
}
