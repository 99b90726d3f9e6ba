using System;
using System.Runtime.Serialization;

namespace JalraNia.HighLevelLogic.Exceptions
{
	/// <summary>
	/// Another operation holds the lock of the synchronization subtree.
	/// </summary>
	[Serializable]
	public class SynchronizationSubtreeIsLockedException : Exception
	{
		public SynchronizationSubtreeIsLockedException(string message)
			: base(message)
		{
		}

		protected SynchronizationSubtreeIsLockedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
