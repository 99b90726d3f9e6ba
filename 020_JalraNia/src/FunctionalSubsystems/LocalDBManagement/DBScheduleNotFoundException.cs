using System;
using System.Runtime.Serialization;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
	/// <summary>
	/// The synchronization database has no schedule (or trigger) with the given id.
	/// </summary>
	[Serializable]
	public class DBScheduleNotFoundException : Exception
	{
		public DBScheduleNotFoundException(long id)
			: base(string.Format("Schedule not found: {0}", id))
		{
		}

		protected DBScheduleNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
