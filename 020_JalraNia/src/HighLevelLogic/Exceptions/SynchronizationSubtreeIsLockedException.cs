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
		public SynchronizationSubtreeIsLockedException()
			: base(Language.Resource.SSILE_SynchronizationSubtreeIsLockedExceptionMessage)
		{
		}

		protected SynchronizationSubtreeIsLockedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
