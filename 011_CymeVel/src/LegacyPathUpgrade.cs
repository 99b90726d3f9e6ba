using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using DatabaseCommonTools;

sealed class LegacyPathUpgrade : IDatabaseUpgradeModule
{
    public void RunUpgrade(SQLiteCommand databaseCommand)
    {
        databaseCommand.CommandText = @"
        SELECT DatabaseList.* FROM DatabaseList";

        // Rows are collected first because the reader must be closed before the same command can
        // run the updates.
        Dictionary<int, string> tempDict = new Dictionary<int, string>();

        var backups = databaseCommand.ExecuteReader();

        try
        {
            while (backups.Read())
            {
                // Column 8 is read as text; a NULL there makes GetString throw. Values with no
                // backslash are already plain names and are skipped.
                if (backups.GetString(8).Contains(@"\"))
                {
                    // Keeps the last path segment, for example C:\Data\Sales becomes Sales. Add
                    // throws if one id appears twice.
                    tempDict.Add(backups.GetInt32(0), backups.GetString(8).Split('\\').Last());
                }
            }
        }
        finally
        {
            backups.Close();
        }

        foreach (var key in tempDict.Keys)
        {
            databaseCommand.CommandText = @"
                UPDATE DatabaseList SET DatabaseName=@databaseName WHERE iddatabases=@id";
            databaseCommand.Parameters.Clear();
            databaseCommand.Parameters.AddWithValue("@databaseName", tempDict[key]);
            databaseCommand.Parameters.AddWithValue("@id", key);
            databaseCommand.ExecuteNonQuery();
        }
        // Parameters are cleared so the shared command does not carry them into the next upgrade
        // module.
        databaseCommand.Parameters.Clear();
    }
}
