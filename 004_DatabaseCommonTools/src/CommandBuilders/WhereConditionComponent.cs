/*
 * Describes one piece of a WHERE condition for WhereConditionBuilder. A piece is either literal
 * SQL text or a column comparison, carried as a SQLiteParameter named after the column. A
 * comparison also has a comparison kind and an optional suffix used in generating the parameter
 * name. Each constructor first resets every property through ApplyDefault, so only the form it
 * fills is set.
 */
using System.Data.SQLite;

namespace DatabaseCommonTools.CommandBuilders
{
	public class WhereConditionComponent
	{
		#region Constructors
		
		public WhereConditionComponent( string attributeName, System.Data.DbType type, ComparsionType comparsionType, string parameterSuffix )
		{
			ApplyDefault();
			// The attribute name is both the column WhereConditionBuilder quotes and the base name
			// it passes, with the suffix, to CommandBuilder.GetParameterName.
			var parameter = new SQLiteParameter( attributeName, type );
			Parameter = parameter;
			ParameterSuffix = parameterSuffix;
			Comparsion = comparsionType;
		}

		/// <summary>
		/// An equality comparison of the column with a parameter named after it, without suffix.
		/// </summary>
		public WhereConditionComponent( string attributeName, System.Data.DbType type )
			: this( attributeName, type, ComparsionType.Equal, null )
		{
		}

		/// <summary>
		/// A literal piece of SQL, used as given; it binds no parameter.
		/// </summary>
		public WhereConditionComponent( string text )
		{
			ApplyDefault();
			Text = text;
		}

        #endregion


		#region Public interface

		public enum ComparsionType
		{
			Equal,
			/// <summary>
			/// EQUALS shares Equal's value, so the builder treats both alike.
			/// </summary>
			EQUALS = Equal,
			LikeBeforeValue,
			LikeAfterValue
		}

		public string Text
		{
			get { return text; }
			private set { this.text = value; }
		}

		public SQLiteParameter Parameter
		{
			get { return parameter; }
			private set { this.parameter = value; }
		}

		public string ParameterSuffix
		{
			get { return parameterSuffix; }
			private set { this.parameterSuffix = value; }
		}

		public ComparsionType Comparsion
		{
			get { return comparsionType; }
			private set { comparsionType = value; }
		}

		#endregion
		
		#region Private members

		private void ApplyDefault()
		{
			Parameter		= null;
			Text			= null;
			ParameterSuffix = null;
			Comparsion		= ComparsionType.Equal;
		}

		private string text;
		private SQLiteParameter parameter;
		private string parameterSuffix;
		private ComparsionType comparsionType;

		#endregion


	}
}
