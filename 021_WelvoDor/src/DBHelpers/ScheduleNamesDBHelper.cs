/*
 * Wraps the ScheduleNames table in pairs of static methods. Each Prepare method builds a
 * parameterised statement into a SQLiteCommand that the caller owns. The matching Perform method
 * fills that command's parameters and runs it, so one prepared command can be reused for many
 * calls. A Perform method needs a command from its own Prepare method, because it looks parameters
 * up by their @-prefixed names. Each schedule is keyed by ScheduleId and has a name, a
 * one-character type kept as text in the Default column, and a serialized binary payload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using DatabaseCommonTools.CommandBuilders;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.TaskScheduler;

namespace WelvoDor.DBHelpers {
    class ScheduleNamesDBHelper {
        private const string TableName = "ScheduleNames";
        
        /// <summary>
        /// Builds an insert of Name, Default and SerializedSchedule. ScheduleId is not one of its
        /// parameters.
        /// </summary>
        internal static void PrepareInsertCommand(SQLiteCommand insertRootNodeCommand) {
            InsertCommandBuilder commandBuilder = new InsertCommandBuilder(TableName);
            commandBuilder.AddParameter("Name", DbType.String);
            commandBuilder.AddParameter("Default", DbType.String);
            commandBuilder.AddParameter("SerializedSchedule", DbType.Binary);
            commandBuilder.BuildCommand(insertRootNodeCommand);
        }

        /// <summary>
        /// The char type goes into the String-typed Default parameter, so it is stored as
        /// one-character text. Readers below turn that text back into a char with Char.Parse.
        /// </summary>
        internal static long? PerformInsertCommand(SQLiteCommand insertRootNodeCommand, string name, char type, byte[] serializedSchedule) {
            insertRootNodeCommand.Parameters["@Name"].Value = name;
            insertRootNodeCommand.Parameters["@Default"].Value = type;
            insertRootNodeCommand.Parameters["@SerializedSchedule"].Value = serializedSchedule;
            // ExecuteScalar yields the first column of the first row the built statement returns.
            // When there is no row it yields null, and the nullable cast passes that through.
            return (long?)insertRootNodeCommand.ExecuteScalar();            
        }
        
        internal static void PrepareDeleteCommand(SQLiteCommand deleteRootNodeCommand) {
            var commandBuilder = new DeleteCommandBuilder(TableName);
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("ScheduleId", DbType.Int32)));
            commandBuilder.BuildCommand(deleteRootNodeCommand);
        }

        internal static void PerformDeleteCommand(SQLiteCommand deleteRootNodeCommand, long scheduleId) {
            deleteRootNodeCommand.Parameters["@ScheduleId"].Value = scheduleId;
            // The affected row count is discarded, so deleting an id that matches no row finishes
            // without error.
            deleteRootNodeCommand.ExecuteNonQuery();
        }

        internal static void PrepareSelectByIdCommand(SQLiteCommand command) {
            var commandBuilder = new SelectCommandBuilder(TableName);
            // The columns come back in this order, so Name is index 0 and SerializedSchedule is
            // index 1 in both readers that use this command.
            commandBuilder.SelectedAttributes = "`Name`, `SerializedSchedule`";
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("ScheduleId", DbType.Int32)));            
            commandBuilder.BuildCommand(command);            
        }

        /// <summary>
        /// Reads only Name, column 0, from the first matching row. It throws a plain Exception when
        /// no row matches.
        /// </summary>
        internal static string PerformSelectNameByScheduleIdCommand(SQLiteCommand command, long scheduleId) {
            command.Parameters["@ScheduleId"].Value = scheduleId;
            using (var reader = command.ExecuteReader()) {
                if (reader.Read()) {
                    return (string)reader.GetValue(0);
                } else {
                    throw new Exception("Schedule not found");
                }
            }
        }

        /// <summary>
        /// Returns the open reader, positioned before the first row. The caller owns it and must
        /// read and dispose it.
        /// </summary>
        internal static SQLiteDataReader PerformSelectByScheduleIdCommand(SQLiteCommand command, long scheduleId) {
            command.Parameters["@ScheduleId"].Value = scheduleId;
            return command.ExecuteReader();                        
        }

        internal static void PrepareSelectByDefaultCommand(SQLiteCommand command) {
            var commandBuilder = new SelectCommandBuilder(TableName);
            commandBuilder.SelectedAttributes = "ScheduleId";
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("Default", DbType.String)));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Only the first matching row is read. If several rows share a Default value, the result
        /// is whichever row the database yields first. No match gives null.
        /// </summary>
        internal static long? PerformSelectByDefaultCommand(SQLiteCommand command, char defaultType) {
            command.Parameters["@Default"].Value = defaultType;
            using (var reader = command.ExecuteReader()) {
                if (reader.Read()) {
                    return (long?)reader.GetValue(0);
                } else {
                    return null;
                }
            }
        }

        internal static void PrepareSelectIdByNameCommand(SQLiteCommand command) {
            var commandBuilder = new SelectCommandBuilder(TableName);
            commandBuilder.SelectedAttributes = "ScheduleId";
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("Name", DbType.String)));
            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Returns the ScheduleId of the first row with exactly this name, or null when no row has
        /// it.
        /// </summary>
        internal static long? PerformSelectIdByNameCommand(SQLiteCommand command, string scheduleName) {
            command.Parameters["@Name"].Value = scheduleName;
            using (var reader = command.ExecuteReader()) {
                if (reader.Read()) {
                    return (long)reader.GetValue(0);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// No column list or condition is set, so the command returns the builder's default columns
        /// for every row.
        /// </summary>
        internal static void PrepareSelectSchedulesDescriptorsCommand(SQLiteCommand command) {
            var commandBuilder = new SelectCommandBuilder(TableName);
            commandBuilder.BuildCommand(command);
            return;
        }

        /// <summary>
        /// Columns are read by position, so this depends on the table's column order: 0 is the id,
        /// 1 the name and 2 the Default text. Char.Parse throws FormatException unless that text is
        /// exactly one character. The char's code is then cast to ScheduleType. An empty table
        /// gives an empty array.
        /// </summary>
        internal static IScheduleDescriptor[] PerformSelectSchedulesDescriptorsCommand(SQLiteCommand command) {
            var descriptors = new List<IScheduleDescriptor>();
            using (var reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    var id = (long)reader.GetValue(0);
                    var name = (string)reader.GetValue(1);
                    var type = (ScheduleType)Char.Parse((string)reader.GetValue(2));
                    descriptors.Add(new ScheduleDescriptor(id, type, name));
                }
                return descriptors.ToArray();
            }            
        }

        internal static void PrepareSelectScheduleDescriptorByIdCommand(SQLiteCommand command) {
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            // In the reader that uses this command, Name is column 0 and Default is column 1.
            commandBuilder.SelectedAttributes = "`Name`, `Default`";
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("ScheduleId", DbType.Int64)));
            commandBuilder.BuildCommand(command);

            return;
        }

        /// <summary>
        /// A missing id raises DBScheduleNotFoundException carrying that id, unlike the name
        /// lookup, which throws a plain Exception. The returned descriptor uses the scheduleId
        /// argument, not a value read back from the row.
        /// </summary>
        internal static IScheduleDescriptor PerformSelectScheduleDescriptorByIdCommand(SQLiteCommand command, long scheduleId) {
            command.Parameters["@ScheduleId"].Value = scheduleId;
            using (var reader = command.ExecuteReader()) {
                if (reader.Read()) {
                    string name = (string)reader.GetValue(0);
                    ScheduleType type = (ScheduleType)char.Parse((string)reader.GetValue(1));
                    return new ScheduleDescriptor(scheduleId, type, name);
                } else {
                    throw new DBScheduleNotFoundException(scheduleId);
                }
            }     
        }

        /// <summary>
        /// Name and SerializedSchedule are set together on every update, so changing one means
        /// passing the current value of the other.
        /// </summary>
        internal static void PrepareUpdateCommand(SQLiteCommand updateNameCommand) {
            var commandBuilder = new UpdateCommandBuilder(TableName);
            commandBuilder.AddParameter("Name", DbType.String);
            commandBuilder.AddParameter("SerializedSchedule", DbType.Binary);
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("ScheduleId", DbType.Int32)));
            commandBuilder.BuildCommand(updateNameCommand);
        }

        internal static void PerformUpdateCommand(SQLiteCommand updateNameCommand, string newName, long scheduleId, byte[] serializedSchedule) {
            updateNameCommand.Parameters["@ScheduleId"].Value = scheduleId;
            updateNameCommand.Parameters["@Name"].Value = newName;
            updateNameCommand.Parameters["@SerializedSchedule"].Value = serializedSchedule;

            // Zero affected rows means no schedule has that id. More than one means the id is
            // shared by several rows. Either case throws, and when more than one row matched,
            // those rows are already updated at that point.
            if(updateNameCommand.ExecuteNonQuery() != 1) {
                throw new Exception("Schedule not found");
            }
        }
    }
}
