using System;
using JalraNia.CrashRecovery;

namespace CrashRecovery.Exceptions
{
	/// <summary>
	/// Raised when a recovery record could not be stored in the database.
	/// </summary>
	[Serializable]
	public class StoreOperationFailedException : CrashRecoveryException
	{
		public StoreOperationFailedException(ICrashRecoveryInfo info)
			: base("The crash recovery info of type " + info.GetType().FullName + " could not be stored.")
		{
		}
	}
}
