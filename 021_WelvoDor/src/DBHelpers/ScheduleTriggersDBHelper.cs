/*
 * Builds and runs parameterised statements on the ScheduleTriggers table. Each trigger row holds a
 * TriggerId, the ScheduleId it belongs to and a serialized binary trigger. A static map from each
 * ScheduleTriggersAttribute value to its column name and database type drives every builder and
 * every parameter lookup here. Column names therefore appear in this file only in that map. A
 * Prepare method configures a caller-supplied SQLiteCommand once, and a Perform method sets
 * parameters by attribute on a command prepared by its matching Prepare method and then executes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;

namespace WelvoDor.DBHelpers {
    internal class ScheduleTriggersDBHelper {

        public const string TableName = "ScheduleTriggers";

        /// <summary>
        /// Shared by all instances and filled once by the static constructor. Nothing in this class
        /// changes it afterwards.
        /// </summary>
        private static IDictionary<ScheduleTriggersAttribute, TableAttributeData> attributes;

        static ScheduleTriggersDBHelper() {
            //These MUST BE IN THE SAME ORDER AS ScheduleTriggersAttribute 
            attributes = new Dictionary<ScheduleTriggersAttribute, TableAttributeData>();

            // The keys must cover every ScheduleTriggersAttribute member. The builders below walk
            // the whole enum and index this map, so a member with no entry throws
            // KeyNotFoundException.
            attributes.Add(ScheduleTriggersAttribute.TriggerId, new TableAttributeData("TriggerId", DbType.Int64));
            attributes.Add(ScheduleTriggersAttribute.ScheduleId, new TableAttributeData("ScheduleId", DbType.Int64));
            attributes.Add(ScheduleTriggersAttribute.SerializedTrigger, new TableAttributeData("SerializedTrigger", DbType.Binary));
        }

        public void PrepareInsertCommand(SQLiteCommand insertScheduleCommand) {
            InsertCommandBuilder commandBuilder = CreateInsertBuilderForBaseSchedule(TableName);
            commandBuilder.BuildCommand(insertScheduleCommand);
        }
    
        /// <summary>
        /// TriggerId is not set, because the insert builder leaves that column out. The result is
        /// the first value the built statement returns, or null when it returns no row.
        /// </summary>
        public long? PerformInsertCommand(SQLiteCommand insertCommand, long scheduleId, byte[] serializedTrigger) {
            var parameter = GetParameter(insertCommand, ScheduleTriggersAttribute.ScheduleId);
            parameter.Value = scheduleId;

            parameter = GetParameter(insertCommand, ScheduleTriggersAttribute.SerializedTrigger);            
            parameter.Value = serializedTrigger;            

            return (long?)insertCommand.ExecuteScalar();
        }

        /// <summary>
        /// The built update assigns every column except TriggerId, for the row whose TriggerId
        /// matches.
        /// </summary>
        public void PrepareUpdateCommand(SQLiteCommand updateCommand) {
            UpdateCommandBuilder commandBuilder = PrepareBuilderForUpdateByTriggerId(TableName);
            commandBuilder.BuildCommand(updateCommand);
        }

        /// <summary>
        /// No column list is set, so the builder's default columns are returned for the rows
        /// matching the TriggerId.
        /// </summary>
        public void PrepareSelectByTriggerId(SQLiteCommand command) {
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);
            TableAttributeData triggerNameAttrData = attributes[ScheduleTriggersAttribute.TriggerId];

            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}",
                new WhereConditionComponent(triggerNameAttrData.Name, triggerNameAttrData.DatabaseType)));
            
            commandBuilder.BuildCommand(command);            
        }

        /// <summary>
        /// The caller owns the returned reader and must dispose it.
        /// </summary>
        public SQLiteDataReader PerformSelectByTriggerIdQuery(SQLiteCommand command, long triggerId) {
            DbParameter parameter;
            parameter = GetParameter(command, ScheduleTriggersAttribute.TriggerId);                     
            parameter.Value = triggerId;

            return command.ExecuteReader();
        }

        protected InsertCommandBuilder CreateInsertBuilderForBaseSchedule(string tableName) {
            var commandBuilder = new InsertCommandBuilder(tableName);

            // Enum.GetValues returns members in ascending order of their underlying values.
            // Columns are therefore added in enum order, with TriggerId left out.
            foreach (ScheduleTriggersAttribute attribute in Enum.GetValues(typeof(ScheduleTriggersAttribute))) {
                if (attribute == ScheduleTriggersAttribute.TriggerId)
                    continue;

                TableAttributeData attributeData = attributes[attribute];
                commandBuilder.AddParameter(attributeData.Name, attributeData.DatabaseType);
            }

            return commandBuilder;
        }
        
        /// <summary>
        /// Looks the parameter up by the attribute's column name through the shared CommandBuilder
        /// helper. It only works on a command whose builder declared that column.
        /// </summary>
        private static SQLiteParameter GetParameter(SQLiteCommand command, ScheduleTriggersAttribute attribute) {
            return CommandBuilder.GetParameter(command, attributes[attribute].Name);                        
        }

        protected UpdateCommandBuilder PrepareBuilderForUpdateByTriggerId(string tableName) {
            var commandBuilder = new UpdateCommandBuilder(tableName);

            // This is the same enum walk as the insert builder: every column except TriggerId
            // becomes an assigned parameter. TriggerId alone then forms the WHERE condition.
            foreach (ScheduleTriggersAttribute attribute in Enum.GetValues(typeof(ScheduleTriggersAttribute))) {
                if (attribute == ScheduleTriggersAttribute.TriggerId)
                    continue;

                TableAttributeData attributeData = attributes[attribute];
                commandBuilder.AddParameter(attributeData.Name, attributeData.DatabaseType);
            }
            
            TableAttributeData triggerIdAttrData = attributes[ScheduleTriggersAttribute.TriggerId];

            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}",
                new WhereConditionComponent(triggerIdAttrData.Name, triggerIdAttrData.DatabaseType)));
            
            return commandBuilder;
        }
    
        public void PrepareDeleteByScheduleId(SQLiteCommand deleteCommand) {
            var commandBuilder = new DeleteCommandBuilder(TableName);

            TableAttributeData scheduleIdAttrData = attributes[ScheduleTriggersAttribute.ScheduleId];
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}", 
                new WhereConditionComponent(scheduleIdAttrData.Name, scheduleIdAttrData.DatabaseType)));

            commandBuilder.BuildCommand(deleteCommand);
        }

        /// <summary>
        /// Returns how many trigger rows were removed, which is 0 when the schedule had none.
        /// </summary>
        public int PerformDeleteByScheduleId(SQLiteCommand deleteCommand, long id) {
            GetParameter(deleteCommand, ScheduleTriggersAttribute.ScheduleId).Value = id;
            return deleteCommand.ExecuteNonQuery();
        }

        internal void PrepareSelectTriggerIdsByScheduleId(SQLiteCommand command) {
            // Filters by ScheduleId only. No column list is set, so the columns returned are the
            // builder's default.
            PrepareSelectBySingleAttribute(command, ScheduleTriggersAttribute.ScheduleId);
        }

        private static void PrepareSelectBySingleAttribute(SQLiteCommand command, ScheduleTriggersAttribute attribute) {
            SelectCommandBuilder commandBuilder = new SelectCommandBuilder(TableName);

            TableAttributeData attrData = attributes[attribute];

            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}",
                new WhereConditionComponent(attrData.Name, attrData.DatabaseType)));

            commandBuilder.BuildCommand(command);
        }

        /// <summary>
        /// Returns one row for each trigger of the schedule, possibly none. The caller owns and
        /// disposes the reader.
        /// </summary>
        internal SQLiteDataReader PerformSelectTriggerIdsByScheduleId(SQLiteCommand command, long scheduleId) {
            GetParameter(command, ScheduleTriggersAttribute.ScheduleId).Value = scheduleId;
            return command.ExecuteReader();            
        }

        internal void PrepareDeleteByTriggerId(SQLiteCommand deleteCommand) {
            var commandBuilder = new DeleteCommandBuilder(TableName);

            TableAttributeData triggerIdAttrData = attributes[ScheduleTriggersAttribute.TriggerId];
            commandBuilder.AddWhereCondition(new WhereConditionBuilder("{0}",
                new WhereConditionComponent(triggerIdAttrData.Name, triggerIdAttrData.DatabaseType)));

            commandBuilder.BuildCommand(deleteCommand);            
        }

        /// <summary>
        /// Returns the number of rows removed, which is 0 when no trigger has that id.
        /// </summary>
        internal int PerformDeleteByTriggerId(SQLiteCommand deleteCommand, long triggerId) {
            GetParameter(deleteCommand, ScheduleTriggersAttribute.TriggerId).Value = triggerId;
            return deleteCommand.ExecuteNonQuery();            
        }
    }
}
