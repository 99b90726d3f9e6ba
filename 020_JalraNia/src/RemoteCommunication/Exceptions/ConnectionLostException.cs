using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions
{
	/// <summary>
	/// The connection to the server was lost; the inner exception tells how.
	/// </summary>
	[Serializable]
	public class ConnectionLostException : RemoteException
	{
		public ConnectionLostException(Exception innerException)
			: base(innerException == null ? null : innerException.Message, innerException)
		{
		}

		protected ConnectionLostException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
