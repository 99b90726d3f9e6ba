/*
 * Two event-argument types for the start and end of a login, both passing credentials and the
 * setDefault flag unchanged to LogingEventArgs.
 */
using JalraNia.RemoteCommunication;
using selriFen.WPF_Model.Services;

namespace selriFen.WPF_Model.Services {
	public class LogingStartedEventArgs : LogingEventArgs {
		public LogingStartedEventArgs(ISidCredentials sidCredentials, bool setDefault) : base(sidCredentials, setDefault) { }
	}
	/// <summary>
	/// Adds no members, so handlers tell it apart from the started variant only by its type.
	/// </summary>
	public class LogingEndedEventArgs : LogingEventArgs {
		public LogingEndedEventArgs(ISidCredentials sidCredentials, bool setDefault) : base(sidCredentials, setDefault) { }
	}
}
