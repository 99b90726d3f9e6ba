namespace DatabaseCommonTools.CommandBuilders
{
	/// <summary>
	/// Operators given to WhereConditionBuilder in place of a format: the components are joined by
	/// the operator.
	/// </summary>
	public static class SQLiteComparisonOperators
	{
		public const string EQ = "=";
	}
}
