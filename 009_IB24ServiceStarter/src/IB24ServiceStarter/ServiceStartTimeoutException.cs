/*
 * Defines the exception that the public WaitForRemoting throws to wrap any failure while waiting
 * for the service's remoting to become ready.
 */
namespace IB24ServiceStarter
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class ServiceStartTimeoutException : Exception
	{
		public ServiceStartTimeoutException()
		{
		}

		public ServiceStartTimeoutException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the original failure as InnerException under a fixed message.
		/// </summary>
		public ServiceStartTimeoutException(Exception inner)
			: base("Service start exception", inner)
		{
		}

		protected ServiceStartTimeoutException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
