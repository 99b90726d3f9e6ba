/*
 * Prepares a SQLite profiles database file, then builds an entity context over it. An empty or
 * missing file gets the creation script; an existing one has its user_version read and, at version
 * 1, gets the version-2 script. The entity context opens only after that schema connection is
 * disposed.
 */
using RalvoRix;
using System;
using System.Data.SQLite;

namespace WelvoDor
{
    public class ProfilesDB
    {
        public ProfilesEntities ProfilesEntities { get; set; }
        public int DbVersion { get; set; }

        public ProfilesDB(string dbFilePath)
        {
            System.IO.FileInfo newFile = new System.IO.FileInfo(dbFilePath);
            // Checked before opening, because opening the connection creates the file.
            Boolean isNewDBEmpty = ((!newFile.Exists || newFile.Length <= 0)) ? true : false;
            using (var connection = new SQLiteConnection(string.Format("data source={0};Version=3;New=True;", dbFilePath)))
            {
                connection.Open();
                var command = connection.CreateCommand();
                if (isNewDBEmpty)
                {
                    command.CommandText = WelvoDor.Properties.Resources.profilesNewFile.Trim();
                    command.ExecuteNonQuery();
                }
                else
                {
                    command.CommandText = "PRAGMA user_version";
                    // SQLite returns user_version as a long, hence the double cast; for a new file
                    // DbVersion keeps its default 0.
                    this.DbVersion = (int)((long)command.ExecuteScalar());
                    if (DbVersion == 1)
                    {
                        command.CommandText = WelvoDor.Properties.Resources.profilesVersion2.Trim();
                        command.ExecuteNonQuery();
                    }
                    // Re-read so DbVersion reflects whatever the upgrade script set.
                    command.CommandText = "PRAGMA user_version";
                    this.DbVersion = (int)((long)command.ExecuteScalar());


                }
            }

            // Enables foreign keys for the entity context.
            this.ProfilesEntities = new ProfilesEntities(string.Format("metadata=res://*/ProfilesModel.csdl|res://*/ProfilesModel.ssdl|res://*/ProfilesModel.msl;provider=System.Data.SQLite;provider connection string=\"data source={0};Version=3;foreign keys=true;New=True;\"", dbFilePath));
            
        }
    }
}
