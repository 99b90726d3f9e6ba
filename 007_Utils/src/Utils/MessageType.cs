using System;

namespace Utils
{
	/// <summary>
	/// Type of the message
	/// </summary>
	public enum MessageType
	{
		/// <summary>
		/// Underlying values follow order: Information 0, Warning 1, Error 2.
		/// </summary>
		Information,
		Warning,
		Error,
		// Custom messages are kept but never shown (002's
		// ErrorCollectingService), Extended ones are shown like the others (012's ServiceFacade);
		// 002 names Information as Info.
		Custom,
		Extended,
		Info = Information
	};
}
