using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using CymeVel.DatabaseCommon;
using DatabaseCommonTools;
using DatabaseCommonTools.CommandBuilders;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using Xunit;

namespace Tests.DatabaseCommonTools
{
    public class DatabaseCommonToolsTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "dct_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly List<IDisposable> _providers = new List<IDisposable>();

        private SQLiteConnectionProvider Provider()
        {
            var provider = new SQLiteConnectionProvider(_path);
            _providers.Add(provider);
            return provider;
        }

        public void Dispose()
        {
            _providers.ForEach(p => p.Dispose());
            File.Delete(_path);
        }

        private static List<string> Tables(SQLiteConnectionProvider provider)
        {
            var names = new List<string>();
            using (var helper = provider.GetConnectionHelper())
            using (var command = helper.Connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name LIKE 'T%' ORDER BY name";
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) names.Add(reader.GetString(0));
            }
            return names;
        }

        private SQLiteScriptDatabaseCreator Creator(SQLiteConnectionProvider provider, LocalDatabaseCreationHandle handle, List<string> codeSteps)
        {
            var creator = new SQLiteScriptDatabaseCreator(provider, handle) { MostCurrentDatabaseVersion = 3 };
            creator.AddCreatingScript("CREATE TABLE T1 ( ID INTEGER ); CREATE TABLE T2 ( ID INTEGER ); CREATE TABLE T3 ( ID INTEGER )");
            creator.AddModuleUpgradingToVersion(2, "CREATE TABLE T2 ( ID INTEGER )");
            creator.AddModuleUpgradingToVersion(3, "CREATE TABLE T3 ( ID INTEGER )");
            creator.AddUpgradingModule(2, () => codeSteps.Add("2"));
            creator.AddUpgradingModule(3, () => codeSteps.Add("3"));
            return creator;
        }

        [Fact]
        public void NewDatabaseIsCreatedAtCurrentVersionAndOldOneUpgradedStepByStep()
        {
            var steps = new List<string>();
            var provider = Provider();
            var handle = new LocalDatabaseCreationHandle(new LockableDatabase(), _path, 0);
            Creator(provider, handle, steps).PrepareDatabase();
            Assert.True(handle.CreatedFromBegining);
            Assert.Equal(3, handle.PreparedDatabaseVersion);
            Assert.Equal(new[] { "T1", "T2", "T3" }, Tables(provider));

            // A file at version 1 gets the raw steps 2 and 3, then the code steps newer than 1.
            provider.Dispose();
            File.Delete(_path);
            provider = Provider();
            SQLiteConnection.CreateFile(_path);
            using (var helper = provider.GetConnectionHelper())
            using (var command = helper.Connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE T1 ( ID INTEGER )";
                command.ExecuteNonQuery();
            }
            handle = new LocalDatabaseCreationHandle(new LockableDatabase(), _path, 1);
            var creator = Creator(provider, handle, steps);
            creator.PrepareDatabase();
            Assert.False(handle.CreatedFromBegining);
            Assert.Equal(3, handle.PreparedDatabaseVersion);
            Assert.Equal(new[] { "T1", "T2", "T3" }, Tables(provider));
            creator.UpgradeDatabase();
            Assert.Equal(new[] { "2", "3" }, steps);

            // Rerun from version 2: the step that meets an existing table is logged, not thrown.
            handle = new LocalDatabaseCreationHandle(new LockableDatabase(), _path, 2);
            Creator(provider, handle, steps).PrepareDatabase();
            Assert.Equal(3, handle.PreparedDatabaseVersion);
        }

        [Fact]
        public void UpgradeGoesOnWithTheStepsAfterOneThatMeetsAnExistingTable()
        {
            var provider = Provider();
            SQLiteConnection.CreateFile(_path);
            using (var helper = provider.GetConnectionHelper())
            using (var command = helper.Connection.CreateCommand())
            {
                command.CommandText = "CREATE TABLE T1 ( ID INTEGER ); CREATE TABLE T2 ( ID INTEGER )";
                command.ExecuteNonQuery();
            }
            var handle = new LocalDatabaseCreationHandle(new LockableDatabase(), _path, 1);
            var creator = new SQLiteScriptDatabaseCreator(provider, handle) { MostCurrentDatabaseVersion = 2 };
            creator.AddModuleUpgradingToVersion(2, "CREATE TABLE T2 ( ID INTEGER )");
            creator.AddModuleUpgradingToVersion(2, "CREATE TABLE T3 ( ID INTEGER )");
            creator.PrepareDatabase();
            Assert.Equal(2, handle.PreparedDatabaseVersion);
            Assert.Equal(new[] { "T1", "T2", "T3" }, Tables(provider));
        }

        [Fact]
        public void BuildersBindValuesAsParameters()
        {
            var provider = Provider();
            using (var helper = provider.GetConnectionHelper())
            {
                var connection = helper.Connection;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE Tasks ( ID INTEGER PRIMARY KEY AUTOINCREMENT, Server TEXT, Name TEXT, IdOnServer INTEGER )";
                    command.ExecuteNonQuery();
                }

                using (var insert = connection.CreateCommand())
                {
                    var builder = new InsertCommandBuilder("Tasks");
                    builder.AddParameter("Server", DbType.String).AddParameter("Name", DbType.String).AddParameter("Server", DbType.String);
                    Assert.Throws<ArgumentException>(() => builder.AddParameter("server", DbType.Int64));
                    builder.BuildCommand(insert);
                    Assert.StartsWith("INSERT INTO Tasks ( `Server`, `Name` ) VALUES ( @Server, @Name )", insert.CommandText);
                    foreach (var name in new[] { "a'; DROP TABLE Tasks; --", "b" })
                    {
                        CommandBuilder.GetParameter(insert, "Server").Value = "srv";
                        insert.Parameters["@Name"].Value = name;
                        Assert.Equal(name == "b" ? 2L : 1L, (long?)insert.ExecuteScalar());
                    }
                }

                using (var update = connection.CreateCommand())
                {
                    var builder = new UpdateCommandBuilder("Tasks");
                    builder.AddParameter("IdOnServer", DbType.Int64);
                    builder.AddWhereCondition(new WhereConditionBuilder(SQLiteComparisonOperators.EQ, new WhereConditionComponent("Name", DbType.String)));
                    builder.BuildCommand(update);
                    Assert.Equal("UPDATE Tasks SET `IdOnServer` = @IdOnServer WHERE `Name` = @Name", update.CommandText);
                    update.Parameters["@IdOnServer"].Value = 7L;
                    update.Parameters["@Name"].Value = "b";
                    Assert.Equal(1, update.ExecuteNonQuery());
                }

                using (var select = connection.CreateCommand())
                {
                    var builder = new SelectCommandBuilder("Tasks") { SelectedAttributes = "Name" };
                    builder.AddWhereCondition(new WhereConditionBuilder("AND",
                        new WhereConditionComponent("Server", DbType.String),
                        new WhereConditionComponent("Name", DbType.String, WhereConditionComponent.ComparsionType.LikeAfterValue, "start"),
                        new WhereConditionComponent("(IdOnServer IS NOT NULL)")));
                    builder.BuildCommand(select);
                    Assert.Equal("SELECT Name FROM Tasks WHERE `Server` = @Server AND `Name` LIKE @Name_start || '%' AND (IdOnServer IS NOT NULL)", select.CommandText);
                    select.Parameters["@Server"].Value = "srv";
                    CommandBuilder.GetParameter(select, "Name", "start").Value = "b";
                    Assert.Equal("b", select.ExecuteScalar());
                }

                using (var delete = connection.CreateCommand())
                {
                    var builder = new DeleteCommandBuilder("Tasks");
                    builder.AddWhereCondition(new WhereConditionBuilder("{0}", new WhereConditionComponent("Name", DbType.String, WhereConditionComponent.ComparsionType.LikeBeforeValue, null)));
                    builder.BuildCommand(delete);
                    delete.Parameters["@Name"].Value = "--";
                    Assert.Equal(1, delete.ExecuteNonQuery());
                    Assert.Throws<NotSupportedException>(() => builder.AddParameter("Name", DbType.String));
                }
            }
        }

        [Fact]
        public void ConnectionHelperHoldsTheProviderLockUntilDisposed()
        {
            var provider = Provider();
            var order = new List<string>();
            var helper = provider.GetConnectionHelper();
            var other = new Thread(() =>
            {
                using (provider.GetConnectionHelper())
                    lock (order) order.Add("other");
            });
            other.Start();
            Assert.False(other.Join(200));
            lock (order) order.Add("first");
            helper.Dispose();
            Assert.True(other.Join(5000));
            Assert.Equal(new[] { "first", "other" }, order);
        }
    }
}
