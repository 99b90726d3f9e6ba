using System;
using System.Runtime.Serialization;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
	/// <summary>
	/// A background synchronization could not go on.
	/// </summary>
	[Serializable]
	public class SynchronizationException : Exception
	{
		public SynchronizationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected SynchronizationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
