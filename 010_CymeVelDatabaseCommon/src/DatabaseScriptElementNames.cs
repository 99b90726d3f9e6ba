namespace CymeVel.DatabaseCommon
{
	/// <summary>
	/// Column names shared by the profiled tables (Filters, Schedules).
	/// </summary>
	public static class DatabaseScriptElementNames
	{
		public static class Fields
		{
			public const string PrimaryKeyField = "ID";
			public const string ProfileNameField = "Name";
			public const string IsNamedProfileField = "IsNamed";
			/// <summary>
			/// Stored as the own flag: named and not default (see ProfileDBHelper.SetCommonParamrters).
			/// </summary>
			public const string IsDefaultProfileField = "IsOwn";
			public const string ScheduleDataField = "ScheduleTable";
		}
	}
}
