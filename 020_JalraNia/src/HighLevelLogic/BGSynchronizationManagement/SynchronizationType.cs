namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
	/// <summary>
	/// The values start at 1, so a zero-valued field matches no defined state.
	/// </summary>
	public enum SynchronizationState
	{
		NotInitalized = 1,
		Started = 2,
		Stopped = 3
	}

	/// <summary>
	/// Values are fixed at 1 and 2 and should stay stable where they are stored.
	/// </summary>
	public enum SynchronizationType
	{
		OneWay = 1,
		TwoWay = 2,
		// Names the callers use for the same two kinds.
		Upload = OneWay,
		synchronization_type_1_way = OneWay,
		Download = TwoWay
	}

	public enum SyncNowMode
	{
		Normal,
		OnlyLocal,
		OnlyRestart,
		// Names the callers use for a normal synchronization.
		Default = Normal,
		Regular = Normal,
		SyncNow = Normal,
		Unconditionally = Normal
	}
}
