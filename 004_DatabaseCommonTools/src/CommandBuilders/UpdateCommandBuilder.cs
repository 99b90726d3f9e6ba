/*
 * Builds an UPDATE whose SET list assigns each collected parameter to its backquoted column, then
 * appends the attached where condition. Without a condition, every row is updated.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class UpdateCommandBuilder : CommandBuilderWithWhereCondition
	{
		#region Constructor

		public UpdateCommandBuilder( string tableName )
		{
			if( tableName == null )
			{
				throw new ArgumentNullException( "Name for alter table cannot be null" );
			}

			this.tableName = tableName;
		}
		#endregion


		#region ICommandBuilder

		public override void BuildCommand( SQLiteCommand command )
		{
			bool first			= true;
			string parameters	= string.Empty;

			// At least one column must have been added, because SET needs an assignment.
			if( _parameters.Count == 0 )
			{
				throw new IndexOutOfRangeException( "No precalling of adding parameters" );
			}
			foreach( var parameter in _parameters )
			{
				var paramName = GetParameterName( parameter.ParameterName, null );

				if( first )
				{
                    parameters = string.Format( "`{0}` = {1}", parameter.ParameterName, paramName );

					first = false;
				}
				else
				{
					// Parameters Name then Age give "`Name` = X, `Age` = Y", where X and Y are the
					// names GetParameterName returns. Those same names are registered on the
					// command.
					parameters = string.Format( "{0}, `{1}` = {2}", parameters, parameter.ParameterName, paramName );
				}
				command.Parameters.Add( paramName, parameter.DbType );
			}

			// The condition's parameters are added after the SET parameters, so the command
			// carries both sets.
			var condition = BuildWhereCondition( command );

			command.CommandText = string.Format( "UPDATE {0} SET {1} {2}", tableName, parameters, condition );
		}


		#endregion


		#region Private members

		private string tableName;


		#endregion
	}
}
