using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions.RemoteFileSystemExceptions
{
	/// <summary>
	/// The server refused or failed an operation on its file system.
	/// </summary>
	[Serializable]
	public class RemoteFileSystemException : RemoteException
	{
		public RemoteFileSystemException(string message)
			: base(message)
		{
		}

		public RemoteFileSystemException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RemoteFileSystemException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
