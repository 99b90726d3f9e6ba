using System;

namespace Utils
{
    /// <summary>
	/// Type of the state executing
	/// </summary>
	public enum StatusTypes
	{
		/// <summary>
		/// Underlying values follow declaration order, Waiting 0 through Stop 4.
		/// </summary>
		Waiting,
		Connection,
		Counting,
		Transfering,
		Stop
	};
}
