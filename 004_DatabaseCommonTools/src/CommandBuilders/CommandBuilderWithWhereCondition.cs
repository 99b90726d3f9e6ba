/*
 * Holds at most one WHERE condition for derived builders. BuildWhereCondition copies that
 * condition's parameters onto the command being built and returns its clause text, which the
 * builder appends.
 */
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public abstract class CommandBuilderWithWhereCondition : CommandBuilder
	{
		#region Public Interface

		public CommandBuilderWithWhereCondition AddWhereCondition( WhereConditionBuilder whereCondition )
		{
			//	Do not allow to set more than one condition.
			System.Diagnostics.Debug.Assert( whereConditionBuilder == null );
			whereConditionBuilder = whereCondition;
			return this;
		}


		#endregion


		#region Protected methods

		protected string BuildWhereCondition( SQLiteCommand command )
		{
			// With no condition attached this stays empty, so the built statement covers every
			// row.
			string condition = string.Empty;
			if( whereConditionBuilder != null )
			{
				foreach( var parameter in whereConditionBuilder.Parameters )
				{
					command.Parameters.Add( parameter );
				}
				condition = whereConditionBuilder.WhereText;
			}
			return condition;
		}


		#endregion


		#region Private members


		private WhereConditionBuilder whereConditionBuilder;


		#endregion
	}
}
