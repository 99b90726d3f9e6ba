using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions.RSyncExceptions
{
	/// <summary>
	/// An error in the RSync protocol exchange with the server.
	/// </summary>
	[Serializable]
	public class RSyncException : RemoteException
	{
		public RSyncException()
		{
		}

		public RSyncException(string message)
			: base(message)
		{
		}

		public RSyncException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RSyncException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
