/*
 * Builds, fills and runs parameterized SQLite commands on the Credentials table, and maps rows
 * back to CredentialsData. Each Prepare method sets up the command text and parameters, and its
 * matching Perform method only assigns values and executes, so Prepare must run on a command
 * first.
 */
using System.Data.SQLite;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using JalraNia.DataElements;

namespace WelvoDor.DBHelpers
{
    internal class CredentialsDBHelper
    {
        internal static void PrepareSelectAllCredentialsData(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "Credentials");
        }

        internal static CredentialsData ReadCredentialsData(SQLiteDataReader dataReader)
        {
            var id = (long)dataReader["ID"];
            // The blob column is cast straight to a byte array, so a NULL Credentials value would
            // fail here.
            byte[] credentials = (byte[])dataReader["Credentials"];
            var credentialsData = new CredentialsData(id, credentials);
            return credentialsData;
        }

        internal static void PrepareInsertCredentialsData(SQLiteCommand command)
        {
            var insert = new InsertCommandBuilder("Credentials");

            insert.AddParameter("Credentials", System.Data.DbType.Binary);

            insert.BuildCommand(command);
        }

        internal static long? PerformInsertCredentialsData(SQLiteCommand command, CredentialsData data)
        {
            command.Parameters["@Credentials"].Value = data.Credentials;
            // The (long?) unboxing turns a null result from ExecuteScalar into null instead of
            // throwing.
            return (long?)command.ExecuteScalar();

        }

        internal static void PrepareUpdateCredentialsData(SQLiteCommand command)
        {
            command.CommandText = "UPDATE `Credentials` SET `Credentials` = @Credentials WHERE `ID` = @ID";

            command.Parameters.Add("@ID", System.Data.DbType.Int64);
            command.Parameters.Add("@Credentials", System.Data.DbType.Binary);
        }

        internal static int PerformUpdateCredentialsData(SQLiteCommand command, CredentialsData credentialsData)
        {
            command.Parameters["@ID"].Value = credentialsData.Id;
            command.Parameters["@Credentials"].Value = credentialsData.Credentials;

            // Returns the affected row count, which is 0 when no row has the given ID.
            return command.ExecuteNonQuery();
        }
    }
}
