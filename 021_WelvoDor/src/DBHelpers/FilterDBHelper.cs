/*
 * Maps FilterData records to and from the SQLite `Filters` table. Most operations come in pairs: a
 * Prepare method sets the command text and declares typed parameters once, and a Perform method
 * fills in values and executes, so one command can be run many times. Read turns the current
 * reader row back into a FilterData and marks it as default when its ID equals the value given to
 * InitializeDefaultFilter. Call that method before reading, or no filter comes back as default.
 * Columns shared with other profile tables, and the default-ID lookup, come from ProfileDBHelper.
 */
using System;
using System.Data;
using System.Data.SQLite;
using DatabaseCommonTools;
using CymeVel.DatabaseCommon;
using JalraNia.DataElements;

namespace WelvoDor.DBHelpers
{
    class FilterDBHelper: ProfileDBHelper
    {
        /// <summary>
        /// Stays null until InitializeDefaultFilter runs; while it is null, Read marks no row as
        /// the default.
        /// </summary>
        private long? _defaultFilterId;
        
        public void InitializeDefaultFilter(long defaultFilterId)
        {
            _defaultFilterId = defaultFilterId;
        }

        internal void PrepareSelectByName(SQLiteCommand command)
        {
            string commandText = "SELECT * FROM `Filters` WHERE `Name` = @Name";
            command.CommandText = commandText;
            command.Parameters.Add("@Name", DbType.String);
        }

        internal SQLiteDataReader PerformSelectByNameQuery(SQLiteCommand command, string Name)
        {
            command.Parameters["@Name"].Value = Name;
            return command.ExecuteReader();
        }

        internal void PrepareSelectById(SQLiteCommand command)
        {
            string commandText = "SELECT * FROM `Filters` WHERE `ID` = @ID";
            command.CommandText = commandText;
            command.Parameters.Add("@ID", DbType.Int64);
        }

        /// <summary>
        /// Needs a command prepared by PrepareSelectById; for an unknown ID the reader simply
        /// yields no rows.
        /// </summary>
        internal SQLiteDataReader PerformSelectByIdQuery(SQLiteCommand command, long Id)
        {
            command.Parameters["@ID"].Value = Id;
            return command.ExecuteReader();
        }

        internal void PrepareSelectAll(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "Filters");

        }

        internal void PrepareInsertCommand(SQLiteCommand insertFilterCommand)
        {
            // The base class's AddCommonParameters adds the columns shared by profile tables; the
            // calls after it add the filter-specific columns.
            DatabaseCommonTools.CommandBuilders.InsertCommandBuilder  builder = new DatabaseCommonTools.CommandBuilders.InsertCommandBuilder("Filters");
            AddCommonParameters(builder);
            builder.AddParameter("SystemDeny", DbType.Boolean);
            builder.AddParameter("HiddenDeny", DbType.Boolean);
            builder.AddParameter("IETempDeny", DbType.Boolean);
            builder.AddParameter("FilterType", DbType.Int64);
            builder.AddParameter("ExtensionFilter", DbType.String);
            builder.AddParameter("SystemDeny", DbType.Boolean);
            builder.BuildCommand(insertFilterCommand);

        }

        /// <summary>
        /// Expects a command built by PrepareInsertCommand. SetCommonParamrters fills the shared
        /// columns. A null scalar becomes null; a scalar that is not a boxed long throws
        /// InvalidCastException.
        /// </summary>
        internal long? PerformInsertCommand(SQLiteCommand insertFilterCommand, FilterData fileFilter)
        {
            SetCommonParamrters(insertFilterCommand, fileFilter);
            insertFilterCommand.Parameters["@SystemDeny"].Value = fileFilter.SystemFilesDeny;
            insertFilterCommand.Parameters["@HiddenDeny"].Value = fileFilter.HiddenFilesDeny;
            insertFilterCommand.Parameters["@IETempDeny"].Value = fileFilter.IETempBackupDeny;
            // The enum is stored as its integer value, and Read casts it back through byte.
            insertFilterCommand.Parameters["@FilterType"].Value = (long)fileFilter.FilterType;
            insertFilterCommand.Parameters["@ExtensionFilter"].Value = fileFilter.ExtensionFilter;

            return (long?)insertFilterCommand.ExecuteScalar();

        }

        internal void PrepareUpdateCommand(SQLiteCommand updateElement)
        {
            // Unlike the insert, this text is written by hand and also sets the SQL Server filter
            // columns.
            updateElement.CommandText =
                "UPDATE `Filters` SET `Name`=@Name, `IsNamed`=@IsNamed, " +
                " `IsOwn`=@IsOwn, `SystemDeny`=@SystemDeny, `HiddenDeny`=@HiddenDeny, " +
                " `IETempDeny`=@IETempDeny, `FilterType`=@FilterType, `ExtensionFilter`=@ExtensionFilter, " +
                " `SQLServerFilterType`=@SQLFilterType, `SQLServerExtensionFilter`=@SQLExtensionFilter " +
                "WHERE `ID`=@ID ";

            updateElement.Parameters.Add("@Name", DbType.String);
            updateElement.Parameters.Add("@IsNamed", DbType.Boolean);
            updateElement.Parameters.Add("@IsOwn", DbType.Boolean);
            updateElement.Parameters.Add("@SystemDeny", DbType.Boolean);
            updateElement.Parameters.Add("@HiddenDeny", DbType.Boolean);
            updateElement.Parameters.Add("@IETempDeny", DbType.Boolean);
            updateElement.Parameters.Add("@FilterType", DbType.Int64);
            updateElement.Parameters.Add("@ExtensionFilter", DbType.String);
            updateElement.Parameters.Add("@ID", DbType.Int64);
            updateElement.Parameters.Add("@SQLFilterType", DbType.Int64);
            updateElement.Parameters.Add("@SQLExtensionFilter", DbType.String);
        }
        internal SQLiteDataReader PerformUpdateCommand(SQLiteCommand updateElement, FilterData filterToSave)
        {
            updateElement.Parameters["@Name"].Value = filterToSave.Name;
            updateElement.Parameters["@IsNamed"].Value = filterToSave.IsNamedProfile;
            // True only for named filters that are not the default, so a named default filter and
            // an unnamed filter both store false.
            updateElement.Parameters["@IsOwn"].Value = filterToSave.IsNamedProfile && !filterToSave.IsDefaultProfile;
            updateElement.Parameters["@SystemDeny"].Value = filterToSave.SystemFilesDeny;
            updateElement.Parameters["@HiddenDeny"].Value = filterToSave.HiddenFilesDeny;
            updateElement.Parameters["@IETempDeny"].Value = filterToSave.IETempBackupDeny;
            updateElement.Parameters["@FilterType"].Value = (long)filterToSave.FilterType;
            updateElement.Parameters["@ExtensionFilter"].Value = filterToSave.ExtensionFilter;
            // The ID picks the row; if no row has this ProfileId, nothing is changed.
            updateElement.Parameters["@ID"].Value = filterToSave.ProfileId;
            updateElement.Parameters["@SQLFilterType"].Value = (long)filterToSave.SQLServerFilterType;
            updateElement.Parameters["@SQLExtensionFilter"].Value = filterToSave.SQLServerExtensionFilter;

            return updateElement.ExecuteReader();
        }

        internal int DeleteAllOwnWithoutParent(SQLiteCommand deleteCommand)
        {
            // Deletes own filters that no RootNodes row still points to, and returns the deleted
            // row count. Under SQL NOT IN rules, a single NULL IdFilter makes the test match
            // nothing, so no row is deleted.
            deleteCommand.CommandText = @"DELETE FROM Filters WHERE isOwn = 1 AND ID NOT IN (SELECT IdFilter FROM RootNodes)";
            return deleteCommand.ExecuteNonQuery();
        }

        internal void PrepareDeleteById(SQLiteCommand deleteCommand)
        {
            // This only prepares the command; the caller sets @ID and executes it.
            deleteCommand.CommandText = "DELETE FROM `Filters` " +
                                "WHERE `ID` = @ID ";
            deleteCommand.Parameters.Add("@ID", DbType.Int64);



        }
        internal FilterData Read(SQLiteDataReader reader)
        {
            // Reads the row the reader is on now, so the caller must advance it first. A DBNull in
            // any column cast directly here throws InvalidCastException.
            long id = (long)reader["ID"];
            FilterData res = new FilterData(id, _defaultFilterId != null && _defaultFilterId == id);
            long fType = (long)reader["FilterType"];
            long sqlFType = (long)reader["SQLServerFilterType"];
            res.Name =  (string)reader["Name"];
            res.IsNamedProfile =  (bool)reader["IsNamed"] ;
            res.SystemFilesDeny = (bool)reader["SystemDeny"];
            res.HiddenFilesDeny = (bool)reader["HiddenDeny"];
            res.IETempBackupDeny = (bool)reader["IETempDeny"];
            // Narrowed to byte before the enum cast; in the default unchecked context a stored 257
            // becomes 1.
            res.FilterType = (FilterType)(byte)fType;
            res.ExtensionFilter = (string)reader["ExtensionFilter"];
            res.SQLServerFilterType = (FilterType)(byte)sqlFType;
            // Only this column tolerates NULL, which becomes an empty string.
            res.SQLServerExtensionFilter = reader["SQLServerExtensionFilter"] == DBNull.Value ? "" : (string)reader["SQLServerExtensionFilter"];
            return res;

        }



        internal long? PerformSelectDefaultId(SQLiteCommand command)
        {
            // Hands the table name to the shared ProfileDBHelper overload.
            return base.PerformSelectDefaultId(command, "Filters");
        }
    }
}
