using System;
using System.Runtime.Serialization;

namespace JalraNia.RemoteCommunication.Exceptions.CryptoExceptions
{
	/// <summary>
	/// The encryption keys cannot be used (for example the key file is gone).
	/// </summary>
	[Serializable]
	public class CryptoException : RemoteException
	{
		public CryptoException(string message)
			: base(message)
		{
		}

		protected CryptoException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
