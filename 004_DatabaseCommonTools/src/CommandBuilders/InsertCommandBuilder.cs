/*
 * Builds one INSERT statement from the parameters collected in the base class. Each parameter's
 * name becomes a backquoted column and its generated name becomes the value placeholder. The same
 * command text then selects last_insert_rowid().
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class InsertCommandBuilder : CommandBuilder
	{
		#region Constructor

		public InsertCommandBuilder( string tableName )
		{
			if( string.IsNullOrEmpty( tableName ) )
			{
				throw new ArgumentException( "Name for inserted table cannot be null or empty" );
			}
			this.tableName = tableName;
		}

		#endregion


		#region ICommandBuilder

		public override void BuildCommand( SQLiteCommand insertCommand )
		{
			string commandAttributes = string.Empty;
			string parameterIds = string.Empty;

			// Parameters must be added before building; with none, this throws rather than emit
			// empty column and value lists.
			if( _parameters.Count <= 0 )
			{
				throw new ArgumentException( "Cannot make database query without parameters." );
			}

			bool first = true;
			foreach( var parameter in _parameters )
			{
				string paramText    = string.Format( "`{0}`", parameter.ParameterName );
				string paramIDText  = GetParameterName( parameter.ParameterName, null );
				if( first )
				{
					commandAttributes   = paramText;
					parameterIds        = paramIDText;
					first               = false;
				}
				else
				{
					// For parameters Name then Age, the column list becomes "`Name`, `Age`", and
					// the value list is their two generated names joined by ", ".
					commandAttributes   = commandAttributes + ", " + paramText;
					parameterIds        = parameterIds      + ", " + paramIDText;
				}
				// Each command parameter is created with only a name and type, so callers must set
				// its value by that name before executing.
				insertCommand.Parameters.Add( paramIDText, parameter.DbType );
			}
			// Callers read the new row's id as the command's scalar result.
			insertCommand.CommandText = string.Format( "INSERT INTO {0} ( {1} ) VALUES ( {2} ); SELECT last_insert_rowid();", tableName, commandAttributes, parameterIds );
		}


		#endregion


		#region Private members

		/// <summary>
		/// Name of the database table to insert into.
		/// </summary>
		string tableName;

		#endregion

	}
}
