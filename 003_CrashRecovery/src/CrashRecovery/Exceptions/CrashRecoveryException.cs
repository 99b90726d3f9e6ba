using System;

namespace CrashRecovery.Exceptions
{
	/// <summary>
	/// Base of the crash recovery manager's own exceptions.
	/// </summary>
	[Serializable]
	public class CrashRecoveryException : Exception
	{
		public CrashRecoveryException(string message) : base(message)
		{
		}
	}
}
