/*
 * Event data for the end of a remote action: an optional exception, a user-decision flag and
 * whether the remote host is still reachable. All three are read-only once constructed.
 */
namespace JalraNia.RemoteCommunication.RSync
{
	using System;

	public class RemoteActionEndedEventArgs : EventArgs
	{
		private readonly bool _isRemoteHostAlive;

		private readonly Exception _innerException;

		private readonly bool _userDecision;

		public RemoteActionEndedEventArgs(Exception innerException, bool userDecision, bool remoteHostAlive)
		{
			_isRemoteHostAlive = remoteHostAlive;
			_innerException = innerException;
			_userDecision = userDecision;
		}

		/// <summary>
		/// Parameterless form for a normal end: the host counts as alive, InnerException is null
		/// and UserDecision is false.
		/// </summary>
		public RemoteActionEndedEventArgs()
		{
			_isRemoteHostAlive = true;
		}

		public bool UserDecision => _userDecision;

		public bool IsRemoteHostAlive => _isRemoteHostAlive;

		public Exception InnerException => _innerException;
	}
}
