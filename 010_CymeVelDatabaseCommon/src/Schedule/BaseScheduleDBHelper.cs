/*
 * Builds and binds SQLite commands for a schedule table with five columns: id, profile name, named
 * flag, default flag and a binary blob of schedule data. A static map from the private Field enum
 * to each column's name and DbType drives every builder. That way, the insert, update, select and
 * delete commands declare the same parameter names that the setters later look up. Subclasses
 * supply Read, which can fill the shared columns through FillBaseScheduleData. Delete and
 * select-all use the table name given to the constructor; the other builders take a table name on
 * each call. A parameter must be declared by a builder before it can be set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using JalraNia.DataElements;


namespace CymeVel.DatabaseCommon.Schedule {
	public abstract class BaseScheduleDBHelper<T> : ProfileDBHelper, IScheduleDBHelper<T> where T : BaseScheduleData {
		private enum Field {
			Id,
			Name,
			IsNamed,
			IsDefault,
			ScheduleData
		}

		private readonly string _tableName;
		private static IDictionary<Field, TableAttributeData> _fields;
		/// <summary>
		/// A static constructor runs once for each closed generic type, so every T gets its own map
		/// with the same five entries.
		/// </summary>
		static BaseScheduleDBHelper() {
			BaseScheduleDBHelper<T>._fields = new Dictionary<Field, TableAttributeData>();
			BaseScheduleDBHelper<T>._fields.Add(Field.Id, new TableAttributeData(DatabaseScriptElementNames.Fields.PrimaryKeyField, DbType.Int64));
			BaseScheduleDBHelper<T>._fields.Add(Field.Name, new TableAttributeData(DatabaseScriptElementNames.Fields.ProfileNameField, DbType.String));
			BaseScheduleDBHelper<T>._fields.Add(Field.IsNamed, new TableAttributeData(DatabaseScriptElementNames.Fields.IsNamedProfileField, DbType.Boolean));
			BaseScheduleDBHelper<T>._fields.Add(Field.IsDefault, new TableAttributeData(DatabaseScriptElementNames.Fields.IsDefaultProfileField, DbType.Boolean));
			BaseScheduleDBHelper<T>._fields.Add(Field.ScheduleData, new TableAttributeData(DatabaseScriptElementNames.Fields.ScheduleDataField, DbType.Binary));
		}

		public BaseScheduleDBHelper(string tableName) { this._tableName = tableName; }

		public abstract T Read(System.Data.SQLite.SQLiteDataReader reader);

		protected void FillBaseScheduleData(SQLiteDataReader reader, BaseScheduleData schedule) {
			// The direct casts need the exact stored types, so a DBNull in any of these columns
			// throws InvalidCastException. The default flag column is not read here.
			schedule.ProfileId = (long)reader[BaseScheduleDBHelper<T>._fields[Field.Id].Name];
			schedule.Name = (string)reader[BaseScheduleDBHelper<T>._fields[Field.Name].Name];
			schedule.IsNamedProfile = (bool)reader[BaseScheduleDBHelper<T>._fields[Field.IsNamed].Name];
			byte[] scheduleData = (byte[])reader[BaseScheduleDBHelper<T>._fields[Field.ScheduleData].Name];
			// The blob is decoded back into the schedule object by the same converter that encoded
			// it in SetCommonParametersForBaseSchedule.
			JalraNia.DataElements.ScheduleToByteArrayConverter.FromArray(scheduleData, schedule);
		}
		protected InsertCommandBuilder CreateInsertBuilderForBaseSchedule(string tableName) {
			InsertCommandBuilder builder = new InsertCommandBuilder(tableName);
            // Enum.GetValues returns the fields in declared order, so the insert lists name,
            // named, default and data, and leaves the id column out.
            foreach (Field f in Enum.GetValues(typeof(Field))) {
                if(f == Field.Id)
                    continue;
				TableAttributeData data = BaseScheduleDBHelper<T>._fields[f];
				builder.AddParameter(data.Name, data.DatabaseType);
			}
			return builder;
		}
		protected void PrepareSelectByName(SQLiteCommand command, string tableName) {
			_setSelectByWhere(command, Field.Name, tableName);
		}
		/// <summary>
		/// Sets every column except the id, with a WHERE clause that compares the id to a
		/// parameter.
		/// </summary>
		protected UpdateCommandBuilder PrepareBuilderForUpdateById(string tableName) {
			UpdateCommandBuilder builder = new UpdateCommandBuilder(tableName);
            foreach (Field f in Enum.GetValues(typeof(Field))) {
                if(f == Field.Id)
                    continue;
				TableAttributeData data = BaseScheduleDBHelper<T>._fields[f];
				builder.AddParameter(data.Name, data.DatabaseType);
			}

			// The id appears only in the WHERE condition, not among the columns that are set.
			TableAttributeData attribState = BaseScheduleDBHelper<T>._fields[Field.Id];
			builder.AddWhereCondition(new WhereConditionBuilder(SQLiteComparisonOperators.EQ, 
				new WhereConditionComponent [] {new WhereConditionComponent (attribState.Name, attribState.DatabaseType)}));
			return builder;
		}
		/// <summary>
		/// Pass insertId as false for commands from CreateInsertBuilderForBaseSchedule, because
		/// that builder declares no id parameter.
		/// </summary>
		protected void SetCommonParametersForBaseSchedule(SQLiteCommand insertCommand, BaseScheduleData schedule, bool insertId) {
			if(insertId)
				BaseScheduleDBHelper<T>._getParameterOf(insertCommand, Field.Id).Value = schedule.ProfileId;
			BaseScheduleDBHelper<T>._getParameterOf(insertCommand, Field.IsNamed).Value =
				schedule.IsNamedProfile;
			// The default flag column is filled from schedule.IsOwn.
			BaseScheduleDBHelper<T>._getParameterOf(insertCommand, Field.IsDefault).Value =
				schedule.IsOwn;
			BaseScheduleDBHelper<T>._getParameterOf(insertCommand, Field.Name).Value =
				schedule.Name;
			BaseScheduleDBHelper<T>._getParameterOf(insertCommand, Field.ScheduleData).Value =
				JalraNia.DataElements.ScheduleToByteArrayConverter.ToArray(schedule);
		}
		/// <summary>
		/// Builds a SELECT with an equality condition on one column into the command; the caller
		/// must then bind that column's parameter value.
		/// </summary>
		private void _setSelectByWhere(SQLiteCommand command, Field byField, string tableName) {
			SelectCommandBuilder builder = new SelectCommandBuilder(tableName);
			TableAttributeData attribState = BaseScheduleDBHelper<T>._fields[byField];
			builder.AddWhereCondition(new WhereConditionBuilder(SQLiteComparisonOperators.EQ,
				new WhereConditionComponent [] {new WhereConditionComponent (attribState.Name, attribState.DatabaseType)}));
			builder.BuildCommand(command);
		}
		/// <summary>
		/// Finds the command parameter named after the column that the field maps to.
		/// </summary>
		private static SQLiteParameter _getParameterOf(SQLiteCommand command, Field fieldName) {
			return CommandBuilder.GetParameter(command, BaseScheduleDBHelper<T>._fields[fieldName].Name);
		}

		#region IScheduleDBHelper Members
		/// <summary>
		/// Builds a DELETE of the row whose id equals a parameter; PerformDeleteById binds that
		/// parameter and runs the command.
		/// </summary>
		public void PrepareDeleteById(System.Data.SQLite.SQLiteCommand deleteCommand) {
			DeleteCommandBuilder builder = new DeleteCommandBuilder(this._tableName);
			TableAttributeData attribState = BaseScheduleDBHelper<T>._fields[Field.Id];
			builder.AddWhereCondition(new WhereConditionBuilder(SQLiteComparisonOperators.EQ,
				new WhereConditionComponent [] {new WhereConditionComponent (attribState.Name, attribState.DatabaseType)}));
			builder.BuildCommand(deleteCommand);
		}

		/// <summary>
		/// Returns the number of rows deleted, which is 0 when no row has this id.
		/// </summary>
		public int PerformDeleteById(System.Data.SQLite.SQLiteCommand deleteCommand, long id) {
			BaseScheduleDBHelper<T>._getParameterOf(deleteCommand, Field.Id).Value = id;
			return deleteCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Selects every row of the table given to the constructor.
		/// </summary>
		public void PrepareSelectAll(System.Data.SQLite.SQLiteCommand command) {
			CommonDBHelpers.PrepareSelectAll(command, this._tableName);
		}
		#endregion
    }
}
