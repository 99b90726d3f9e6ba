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
		Error
	};
}
