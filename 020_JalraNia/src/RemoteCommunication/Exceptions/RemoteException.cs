using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions
{
	/// <summary>
	/// An error reported by, or met while talking to, the backup server.
	/// </summary>
	[Serializable]
	public class RemoteException : Exception
	{
		public RemoteException()
		{
		}

		public RemoteException(string message)
			: base(message)
		{
		}

		public RemoteException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RemoteException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
