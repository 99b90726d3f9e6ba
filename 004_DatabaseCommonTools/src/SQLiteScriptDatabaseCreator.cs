/*
 * Builds or upgrades a SQLite database file at the handle's path from registered steps. Creation
 * scripts run only when the file is missing, and the handle then records the configured current
 * version. For an existing file, PrepareDatabase runs script or module steps whose version key
 * exceeds the handle's predicted version, in ascending key order. UpgradeDatabase does the same
 * for registered delegates. Both record the last key run as the prepared version, and steps must
 * be registered before either call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using Utils;

namespace DatabaseCommonTools
{
    public class SQLiteScriptDatabaseCreator
    {
        private readonly LocalDatabaseCreationHandle handle;
        private readonly ISQLiteConnectionProvider connectionProvider;
        /// <summary>
        /// Scripts run in insertion order, and only when the database file does not yet exist.
        /// </summary>
        private readonly List<IDatabaseUpgradeModule> creatingModules = new List<IDatabaseUpgradeModule>();
        /// <summary>
        /// Keyed by target version; SortedDictionary keeps keys ascending so PrepareDatabase
        /// applies upgrades oldest first, and each list keeps insertion order.
        /// </summary>
        private readonly SortedDictionary<int, List<IDatabaseUpgradeModule>> rawUpgradingModules = new SortedDictionary<int, List<IDatabaseUpgradeModule>>();
        private readonly SortedDictionary<int, List<Action>> upgradingModules = new SortedDictionary<int, List<Action>>();
        private int mostCurrentDatabaseVersion;

        public SQLiteScriptDatabaseCreator(ISQLiteConnectionProvider connectionProvider,
            LocalDatabaseCreationHandle handle)
        {
            this.handle = handle;
            this.connectionProvider = connectionProvider;
        }

        /// <summary>
        /// Only read when the file is created from scratch; it is not consulted for an existing
        /// file.
        /// </summary>
        public int MostCurrentDatabaseVersion
        {
            get
            {
                return mostCurrentDatabaseVersion;
            }

            set
            {
                mostCurrentDatabaseVersion = value;
            }
        }
        public void AddCreatingScript(string script)
        {
            creatingModules.Add(new DatabaseScriptUpgrade(script));
        }
        public void AddModuleUpgradingToVersion(int whenUpgradingToVersion,
           IDatabaseUpgradeModule updateModule)
        {
            if (!rawUpgradingModules.ContainsKey(whenUpgradingToVersion))
            {
                rawUpgradingModules.Add(whenUpgradingToVersion, new List<IDatabaseUpgradeModule>());
            }
            rawUpgradingModules[whenUpgradingToVersion].Add(updateModule);
        }

        public void AddModuleUpgradingToVersion(int whenUpgradingToVersion, string updateScript)
        {
            AddModuleUpgradingToVersion(whenUpgradingToVersion, new DatabaseScriptUpgrade(updateScript));
        }
        public void AddUpgradingModule(int whenUpgradingToVersion,
           Action updateModule)
        {
            if (!upgradingModules.ContainsKey(whenUpgradingToVersion))
            {
                upgradingModules.Add(whenUpgradingToVersion, new List<Action>());
            }
            upgradingModules[whenUpgradingToVersion].Add(updateModule);
        }

        public LocalDatabaseCreationHandle PrepareDatabase()
        {
            var path = handle.PathToDatabase;
            if (!File.Exists(path))
            {
                handle.CreatedFromBegining = true;
                SQLiteConnection.CreateFile(path);
                // Creation errors are never suppressed, so a failing script propagates out of
                // PrepareDatabase.
                RunScriptUpdatingModules(creatingModules, false);
                handle.PredictedDatabaseVersion = MostCurrentDatabaseVersion;
                handle.PreparedDatabaseVersion = MostCurrentDatabaseVersion;
            }
            else
            {
                handle.CreatedFromBegining = false;
                // Starting from the predicted version means the prepared version equals it when no
                // key is pending. Example: predicted 2 with keys 1, 3 and 5 runs 3 then 5 and
                // records 5.
                var previousVersion = handle.PredictedDatabaseVersion;
                foreach (var version in rawUpgradingModules.Keys.Where(IsPendingRawUpgrade))
                {
                    RunScriptUpdatingModules(rawUpgradingModules[version], true);
                    previousVersion = version;
                }
                handle.PreparedDatabaseVersion = previousVersion;
            }
            return handle;
        }

        public LocalDatabaseCreationHandle UpgradeDatabase()
        {
            // Uses the same rule as PrepareDatabase over the delegate map; an exception from a
            // delegate stops the loop and leaves PreparedDatabaseVersion unchanged.
            var previousVersion = handle.PredictedDatabaseVersion;
            foreach (var version in 
                upgradingModules.Keys.Where(IsPendingUpgrade))
            {
                var updateModule = upgradingModules[version];
                updateModule.ForEach(x => x.Invoke());
                previousVersion = version;
            }
            handle.PreparedDatabaseVersion = previousVersion;
            return handle;
        }

        private void RunScriptUpdatingModules(IEnumerable<IDatabaseUpgradeModule> updateModules, bool suppressExceptionDueToExistingTable)
        {
            foreach (var updateModule in updateModules)
                try
                {
                    // Each module gets its own helper, opened and closed around that single
                    // command, so no connection is shared between modules.
                    using (var sqlh = connectionProvider.GetConnectionHelper())
                    {
                        try
                        {
                            sqlh.Open();
                            using (var command = sqlh.Connection.CreateCommand())
                                updateModule.RunUpgrade(command);
                        }
                        finally
                        {
                            // Close runs even when RunUpgrade throws, before the exception reaches
                            // the catch below.
                            sqlh.Close();
                        }
                    }
                }
                catch (SQLiteException ex)
                {
                    // Only runs during upgrades of an existing file. A "SQL logic error" there is
                    // logged rather than thrown, and the loop goes on with the modules after it
                    // in this list.
                    if (suppressExceptionDueToExistingTable && ex.Message.Contains(("SQL logic error")))
                    {
                        Logger.WriteException(ex);
                        continue;
                    }
                    // Any other SQLite error, and every error during creation, stops the remaining
                    // modules and propagates.
                    throw;
                }
        }
        /// <summary>
        /// A key is pending only when strictly greater than the predicted version; an equal key is
        /// treated as already applied.
        /// </summary>
        private bool IsPendingRawUpgrade(int version)
        {
            return version > handle.PredictedDatabaseVersion;
        }
        private bool IsPendingUpgrade(int version)
        {
            return version > handle.PredictedDatabaseVersion;
        }
    }
}
