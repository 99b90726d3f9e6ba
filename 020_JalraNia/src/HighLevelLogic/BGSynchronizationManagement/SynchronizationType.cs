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
		InitialUpload = OneWay,
		Download = TwoWay,
		JournalBased = TwoWay,
		// A job that synchronizes one directory on its own; no root is registered with it.
		StandardDirecory = 3
	}

	public enum SyncNowMode
	{
		Normal,
		OnlyLocal,
		OnlyRestart,
		// Names the callers use: a normal synchronization; only re-running the recovered and
		// bound tasks (no rescan); the local-only pass that skips the remote comparison.
		Default = Normal,
		Regular = Normal,
		SyncNow = OnlyRestart,
		Unconditionally = OnlyLocal
	}
}
