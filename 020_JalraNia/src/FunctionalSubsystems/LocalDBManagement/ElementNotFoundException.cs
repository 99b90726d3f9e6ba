using System;
using System.Runtime.Serialization;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
	/// <summary>
	/// The local database has no element that the lookup asked for: which table, by what
	/// condition.
	/// </summary>
	[Serializable]
	public class ElementNotFoundException : Exception
	{
		public enum DBTable
		{
			Element,
			File,
			Files,
			Folder,
			Folders,
			Filter,
			FiltersWorker,
			IBardPath,
			RootNode,
			RootNodes
		}

		public ElementNotFoundException(string message)
			: base(message)
		{
		}

		public ElementNotFoundException(DBTable table, string condition)
			: this(table, condition, string.Format("No element in {0} where {1}", table, condition))
		{
		}

		public ElementNotFoundException(DBTable table, string condition, string message)
			: base(message)
		{
			Table = table;
			Details = condition;
		}

		/// <summary>
		/// The table searched (Element when the exception was built from a message only).
		/// </summary>
		public DBTable Table { get; private set; }

		/// <summary>
		/// The condition of the lookup that found nothing.
		/// </summary>
		public string Details { get; private set; }

		protected ElementNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
