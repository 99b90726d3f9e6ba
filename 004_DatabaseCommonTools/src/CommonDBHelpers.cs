using System;
using System.Data;
using System.Data.SQLite;

namespace DatabaseCommonTools
{
    /// <summary>
    /// Contains common methods used for performing queries to database.
    /// </summary>
    public class CommonDBHelpers
    {
        /// <summary>
        /// Prepares command with command string for selecting whole table <paramref name="table"/>.
		/// Result command does not have any parameters.
        /// </summary>
        public static void PrepareSelectAll( SQLiteCommand command, string table )
        {
            string commandText = string.Format( "SELECT * FROM {0}", table );
            command.CommandText = commandText;
        }

        /// <summary>
        /// Prepares command with command string for selecting the record with <paramref name="ID"/>
        /// from table <paramref name="table"/>.
        /// </summary>
        public static void PrepareSelectByID( SQLiteCommand command, string table, long ID )
        {
            // The ID is written into the text rather than bound. Being a long, it contributes only
            // digits and a sign.
            string commandText = string.Format( "SELECT * FROM {0} WHERE EDID = {1}", table, ID );
            command.CommandText = commandText;
        }

        /// <summary>
        /// Creates command which performs select for the entire table <paramref name="table"/>,
        /// sorted ascendently by IDs of records.
        /// </summary>
        public static SQLiteCommand CreateSelectAllOrderByID( SQLiteConnection connection, string table )
        {
            SQLiteCommand command		= connection.CreateCommand();
            // ORDER BY with no direction sorts ascending.
            command.CommandText			= string.Format( "SELECT * FROM {0} ORDER BY EDID", table );
            return command;
        }

        /// <summary>
        /// Prepare selected command for deleting specified record by ID.
        /// </summary>
        public static void PrepareDeleteByID( SQLiteCommand command, string table )
        {
            // Pair with PerformDeleteByID, which looks up the parameter by this exact name.
            string commandText = string.Format( "DELETE FROM {0} WHERE EDID = @EDID", table );
            command.CommandText = commandText;
            command.Parameters.Add( "@EDID", System.Data.DbType.Int64 );
        }

        /// <summary>
        /// Performs executing of the prepared command for deleting specified record by ID it's parameter.
        /// </summary>
        public static int PerformDeleteByID( SQLiteCommand command, long ID )
        {
            // Throws if the command was not prepared with an "@EDID" parameter.
            command.Parameters["@EDID"].Value = ID;
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Performs queries which return reader by ID.
        /// Query is expected to contain the parameter holding the ID of the record.
        /// </summary>
        public static SQLiteDataReader PerformSelectByIDQuery( SQLiteCommand command, long ID )
        {
            // The caller's query must declare "@EDID", or this lookup throws.
            command.Parameters["@EDID"].Value = ID;
            return command.ExecuteReader();
        }


        /// <summary>
        /// Performs performs select query which does NOT require any additional parameter like row ID.
        /// </summary>
        public static SQLiteDataReader PerformSelectParameterlessQuery( SQLiteCommand command )
        {
            return command.ExecuteReader();
        }

        /// <summary>
        /// Performs reseting omand text and parameters.
        /// </summary>
        public static void ResetCommandTextAndParameters( SQLiteCommand command )
        {
            // Lets one command be reused for a different query.
            command.CommandText = string.Empty;
            command.Parameters.Clear();
        }
        /// <summary>
        /// Converts <paramref name="obj"/> to T. If <paramref name="obj"/> is
        /// <see cref="DBNull.Value"/> it's converted to null.
        /// </summary>
        public static T ConvertDBValue<T>( object obj )
        {
            // DBNull becomes null, so T must be a reference or nullable type; unboxing null to a
            // non-nullable value type throws. Unboxing does not convert, so a value stored as long
            // needs T to be long exactly.
            if( obj == DBNull.Value )
            {
                obj = null;
            }

            return (T)obj;
        }
    }
}
