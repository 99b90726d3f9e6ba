/*
 * Event data for a change in remote connection state; IsAlive is fixed when the event is created.
 */
namespace JalraNia.RemoteCommunication
{
	using System;

	public class RemoteConnectionStateChangedEventArgs : EventArgs
	{
		private readonly bool _isAlive;

		public RemoteConnectionStateChangedEventArgs(bool isAlive)
		{
			_isAlive = isAlive;
		}

		public bool IsAlive => _isAlive;
	}
}
