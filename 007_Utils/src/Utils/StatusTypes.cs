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
		Stop,
		// 002 names Transfering and Stop as Transfer and Pause, and NONE is a task with no state.
		Transfer = Transfering,
		Pause = Stop,
		NONE
	};
}
