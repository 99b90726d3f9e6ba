/*
 * Runs an upgrade by executing, in order, each command text that LoadCommands returns for the
 * stored script path. The caller's command is reused for every statement.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace DatabaseCommonTools
{
	public class DatabaseScriptUpgrade : IDatabaseUpgradeModule
	{
		public DatabaseScriptUpgrade( string scriptPath )
		{
			this.scriptPath = scriptPath;
		}

		#region IDatabaseUpgradeModule

		public void RunUpgrade( SQLiteCommand command )
		{
			string commandText;
			{
				foreach( var text in LoadCommands( scriptPath ) )
				{
					commandText = text;
					command.CommandText = commandText;
					// A failing statement throws, and the statements after it are not run.
					command.ExecuteNonQuery();
				}
			}
		}
		#endregion

		#region Private methods

		IEnumerable<string> LoadCommands( string filePath )
		{
			return new string[] { filePath };
		}


		#endregion

		#region Private data

		private readonly string scriptPath;

		#endregion
	}
}
