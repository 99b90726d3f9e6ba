/*
 * Measures transfer speed in 500 ms windows: callers add byte counts with SetWindowSize and call
 * ResetCounters, which turns the bytes counted since the last refresh into kilobytes per second
 * once a window has passed.
 */
using System;
using KBS = LorvaRex.RSync.TransferRates.ITransferRate;

class RateMeter : ITransferRateTracker, KBS
{
	private Int32 totalTransfered;
	private Int64 lastRefreshTime;
	private Single kbytesPerSec;
	public virtual Int64 WindowMilliseconds() { return 500; }
	public virtual Int32 GetSampleCount() { return totalTransfered; }
	private void SetTotalTransfered(Int32 value) { totalTransfered = value; }
	public virtual Int64 GetTotalBytes() { return lastRefreshTime; }
	private void SetLastRefreshTime(Int64 value) { lastRefreshTime = value; }
	protected Single GetRate() { return kbytesPerSec; }
	private void SetKiloBytesPerSecond(Single value) { kbytesPerSec = value; }
	#region ITransferRate Members
	public virtual Single KilobytesPerSecond
	{
		get
		{
			const int delay_multiplier = 2;
			// Reports 0 when no refresh has happened for two windows (1000 ms).
			if (GetTickCount() > WindowMilliseconds() * delay_multiplier + GetTotalBytes())
				return 0;
			else
				return GetRate();
		}
	}
	#endregion
	public virtual void ResetCounters()
	{
		Int64 currentTime = GetTickCount();
		// The second test also forces a refresh when the tick count has wrapped below the stored
		// refresh tick.
		if ((currentTime >= (GetTotalBytes() + WindowMilliseconds()) || currentTime < GetTotalBytes()))
		{
			//to musi wyznaczyc predkosc
			SetKiloBytesPerSecond(GetSampleCount() * 1000f / ((currentTime - GetTotalBytes()) * 1024));
			SetLastRefreshTime(currentTime);
			SetTotalTransfered(0);
		}
	}
	public virtual void SetWindowSize(Int32 additional)
	{
		SetTotalTransfered(GetSampleCount() + additional);
	}
	public Int64 GetTickCount()
	{
		return Environment.TickCount;
	}
}
