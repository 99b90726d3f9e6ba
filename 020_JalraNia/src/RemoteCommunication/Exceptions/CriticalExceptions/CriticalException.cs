using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions.CriticalExceptions
{
	/// <summary>
	/// A server error after which the operation cannot go on.
	/// </summary>
	[Serializable]
	public class CriticalException : RemoteException
	{
		public CriticalException(string message)
			: base(message)
		{
		}

		public CriticalException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected CriticalException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
