/*
 * Builds a SELECT for one table from the selected column list and the table name, followed by any
 * attached where condition. The condition's parameters are copied onto the command, and extra
 * parameters are refused.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class SelectCommandBuilder : CommandBuilderWithWhereCondition
	{
		#region Constructor

		public SelectCommandBuilder( string tableName )
		{
			if( tableName == null )
			{
				throw new ArgumentNullException( "Name for alter table cannot be null" );
			}

			this.tableName = tableName;

            // Starts as every column; callers may replace it with a column list before building.
            SelectedAttributes = "*";
		}
		#endregion


        #region Public Interface

        public string SelectedAttributes
        {
            get { return _selectedAttributes; }
            set
            {
                // Null is refused; setting "*" restores the default selection.
                if( value == null )
                {
                    throw new ArgumentNullException( "Cannot set wildcard for selection as *NULL*. Use *" );
                }
                _selectedAttributes = value;
            }
        }

		#endregion


		#region ICommandBuilder

		public override void BuildCommand( SQLiteCommand command )
		{
			string condition = BuildWhereCondition( command );
			// With SelectedAttributes "Name, Age", table People and no condition, this yields
			// "SELECT Name, Age FROM People ".
			command.CommandText = string.Format( "SELECT {0} FROM {1} {2}", SelectedAttributes, tableName, condition );
		}

		public override CommandBuilder AddParameter( string name, DbType type )
		{
			throw new NotSupportedException( "Adding additional parameters is not supported for this builder." );
		}


		#endregion

		#region Private members

		private string tableName;
		private string _selectedAttributes;


		#endregion
	}
}
