/*
 * Turns a format string and a list of components into a WHERE clause plus the SQLite parameters it
 * refers to. Each component becomes either its literal text or a comparison between a backquoted
 * column and a generated parameter name. These texts fill the format's placeholders in order.
 * WhereText and Parameters expose the result for CommandBuilderWithWhereCondition to copy onto a
 * command.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class WhereConditionBuilder
	{
		#region Constructor
		
		public WhereConditionBuilder( string format, params WhereConditionComponent[] parameters )
		{
			if( format == null )
			{
				throw new ArgumentException( "Format cannot be null" );
			}
			// Callers also pass an operator instead of a format ("AND", "="): it joins the
			// components in order.
			if( !format.Contains( "{" ) )
			{
				// For "AND" with three components, the format becomes "{0} AND {1} AND {2}".
				var placeholders = new string[parameters.Length];
				for( int n = 0; n < parameters.Length; n++ ) placeholders[n] = "{" + n + "}";
				format = string.Join( " " + format + " ", placeholders );
			}

			var texts = new string[parameters.Length];
			int i = 0;
			foreach( var component in parameters )
			{
				if( component.Text != null )
				{
					texts[i] = component.Text;
				}
				else if( component.Parameter != null )
				{
					var parameter = component.Parameter;
					string parameterName = CommandBuilder.GetParameterName( parameter.ParameterName, component.ParameterSuffix );

					// Equal is the fallback for any comparison value not matched below.
					string sqlFormat = "{0} = {1}";
					switch( component.Comparsion )
					{
						case WhereConditionComponent.ComparsionType.Equal:
							sqlFormat = "{0} = {1}";
							break;
						// LikeBeforeValue matches column values ending with the parameter, and
						// LikeAfterValue matches values starting with it, by joining '%' in SQL.
						case WhereConditionComponent.ComparsionType.LikeBeforeValue:
							sqlFormat = "{0} LIKE '%' || {1}";
							break;
						case WhereConditionComponent.ComparsionType.LikeAfterValue:
							sqlFormat = "{0} LIKE {1} || '%'";
							break;
						default:
							break;
					}

					string p = string.Format( sqlFormat, "`" + parameter.ParameterName + "`", parameterName );

					texts[i] = p;
					_parameters.Add( new SQLiteParameter( parameterName, parameter.DbType ) );
				}
				else
				{
					throw new ArgumentException( "Erroneous argument" );
				}
				i++;
			}

			string where = string.Format( format, texts ).Trim();
			// "WHERE " is prefixed only when the text does not already start with it, ignoring
			// case under the current culture.
			if( !where.StartsWith( "WHERE", StringComparison.CurrentCultureIgnoreCase ) )
			{
				where = "WHERE " + where;
			}
			whereText = where;
		}


		#endregion

		#region Properties

		public List<SQLiteParameter> Parameters
		{
			get { return _parameters; }
		}

		public string WhereText
		{
			get { return whereText; }
		}
		#endregion

		#region Private members

		private List<SQLiteParameter> _parameters		= new List<SQLiteParameter>();
		private string whereText;

		#endregion
	}
}
