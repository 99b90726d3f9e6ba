using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions.CriticalExceptions
{
	/// <summary>
	/// The user's account cannot be used (not activated, not found, expired).
	/// </summary>
	[Serializable]
	public class AccountException : CriticalException
	{
		public AccountException(string message)
			: base(message)
		{
		}

		protected AccountException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
