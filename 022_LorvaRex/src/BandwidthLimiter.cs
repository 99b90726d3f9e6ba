/*
 * Throttles a chunked transfer so that each 500 ms window passes no more than an allowance of
 * bytes, counting them in a meter that also forwards every count and refresh to the supplied
 * tracker. SetTickSource must be called before TransferThrottled, because the allowance is
 * computed by calling the stored delegate.
 */
using System;
using System.Threading;
using LorvaRex.RSync.TransferRates;
using Utils;

sealed class BandwidthLimiter
{
	ChainedRateMeter sent;
	RSyncConnectionBase.IntProvider maxBytesPerSecond;
	public BandwidthLimiter(ITransferRateTracker tracker)
	{
		sent = new ChainedRateMeter(tracker);
	}
	public ITransferRate GetRateMeter()
	{
		return sent;
	}
	public Int32 CalculateAllowance()
	{
		// The allowance is the per-second limit scaled to the window, e.g. 2000 bytes/s gives
		// 2000*500/1000 = 1000 bytes; a limit of 0 gives 0, which TransferThrottled treats as no
		// limit.
		return (Int32)(maxBytesPerSecond() * sent.WindowMilliseconds() / 1000);
	}
	public void SetTickSource(RSyncConnectionBase.IntProvider provider)
	{
		maxBytesPerSecond = provider;
	}
	public void TransferThrottled(Int32 arrayOffset, Int32 arrayLength, TransferCallback action)
	{
		Int32 currentPosition = arrayOffset;
		Int32 remains = arrayLength;
		Boolean isSuccesfull = true;

		while (isSuccesfull && remains != 0)
		{
			Int32 toSend;
			Int32 speedLimit = CalculateAllowance();
			sent.ResetCounters();
			//czy wartosc jest nieokreslona
			if (speedLimit != 0)
			{
				//jezeli w biezacym okresie wyslano juz dozwolona ilosc danych to nalezy wstrzymac sie do konca okresu
				if (sent.GetSampleCount() >= speedLimit)
				{
					// Sleeps out the rest of the current window: the stored refresh tick plus the
					// window length minus the current tick, clamped at zero.
					Int32 sleepTime = (Int32)Math.Min(Math.Max(0, sent.GetTotalBytes() + sent.WindowMilliseconds() - sent.GetTickCount()), Int32.MaxValue);
					Thread.Sleep(sleepTime);
					continue;
				}
				toSend = Math.Min(remains, speedLimit - sent.GetSampleCount());
			}
			else
				toSend = remains;//w przeciwnym wypadku pozwalamy wysylac caly pakiet
			int transfered;
			//wysylanie danych
			isSuccesfull = action(currentPosition, toSend, out transfered);
			// Only the count the callback reports advances the position, so a short write is
			// retried on the next pass; a false return ends the loop even if bytes remain.
			sent.SetWindowSize(transfered);
			currentPosition += transfered;
			remains -= transfered;
		}
	}
	private sealed class ChainedRateMeter : RateMeter
	{
		ITransferRateTracker inner;
		public ChainedRateMeter(ITransferRateTracker inner)
		{
			this.inner = inner;
		}
		public override void ResetCounters()
		{
			inner.ResetCounters();
			base.ResetCounters();
		}
		public override void SetWindowSize(Int32 transfered)
		{
			inner.SetWindowSize(transfered);
			base.SetWindowSize(transfered);
		}
	}
	public delegate Boolean TransferCallback(Int32 beginPosition, Int32 byteCount, out Int32 transfered);
}
