/*
 * Collects typed SQLite parameters into a list that concrete builders use to fill a command, and
 * offers static helpers that find a parameter on a built command by base name and optional suffix.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;


namespace DatabaseCommonTools.CommandBuilders
{
	public abstract class CommandBuilder
	{
		/// <summary>
		/// Shared with subclasses, which read it in BuildCommand; entries keep the order they were
		/// added in.
		/// </summary>
		protected List<SQLiteParameter> _parameters = new List<SQLiteParameter>();

		protected CommandBuilder() {

		}

		public virtual CommandBuilder AddParameter(string name, DbType type) {
			SQLiteParameter p = new SQLiteParameter(name, type);
			foreach( SQLiteParameter param in this._parameters ) {
				// Names match ignoring case, so "@Id" after "@id" is the same parameter: a
				// matching type returns without adding, and a different type throws.
				if (param.ParameterName.Equals(p.ParameterName, StringComparison.CurrentCultureIgnoreCase)) {
					if (param.DbType == p.DbType)
						return this;
					else
						throw new ArgumentException("Parameter already exists with a different data type");
				}
			}
			this._parameters.Add(p);
			return this;
		}

		public static SQLiteParameter GetParameter(SQLiteCommand command, string parameterName) {
			return GetParameter(command, parameterName, null);
		}

		public static SQLiteParameter GetParameter(SQLiteCommand command, string parameterName, string suffix) {
			return command.Parameters[GetParameterName(parameterName, suffix)];
		}

		public static string GetParameterName(string parameter, string suffix) {
			if (suffix == null) suffix = string.Empty;
			else if (!string.IsNullOrEmpty(suffix)) suffix = "_" + suffix;
			// For example ("id", "2") gives "@id_2", while a null or empty suffix gives "@id": the
			// name that callers look up on the built commands ("@" and the column).
			return "@" + parameter + suffix;
		}

		/// <summary>
		/// Each subclass writes its own SQL and parameters into the given command.
		/// </summary>
		public abstract void BuildCommand(SQLiteCommand command);
	}
}
