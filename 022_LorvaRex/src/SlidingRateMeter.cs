/*
 * Smooths the base meter's rate by queueing the rates of recent windows, at most transferWindow
 * samples. Each sample counts until transferWindow windows after its refresh, and reading the rate
 * averages the samples still valid.
 */
using System;
using System.Collections.Generic;

sealed class SlidingRateMeter : RateMeter
{
	/// <summary>
	/// Struktura przechowujaca dane o transferze
	/// </summary>
	private sealed class RateSample
	{
		public long expiryTick;
		public float rate;
	}
	/// <summary>
	/// Kolejka o ograniczonej pojemnosci, najstarsze wpisy sa usuwane
	/// </summary>
	private sealed class BoundedQueue<T> : Queue<T>
	{
		int capacity;
		public BoundedQueue(int capacity)
		{
			this.capacity = capacity;
		}
		public void EnqueueBounded(T item)
		{
			// Drops the oldest entries until there is room, so the queue never exceeds its
			// capacity.
			while (Count >= capacity)
				Dequeue();
			base.Enqueue(item);
		}
	}
	BoundedQueue<RateSample> hasBeenThereBefore;
	long lastCalculationTime;
	float averageRate;
	Int64 totalTime;
	/// <summary>
	/// Tworzy nowe okno transferowe
	/// </summary>
	public SlidingRateMeter(Int32 transferWindow)
	{
		// E.g. a transferWindow of 4 gives each sample a lifetime of 4*500 = 2000 ms.
		totalTime = transferWindow * WindowMilliseconds();
		hasBeenThereBefore = new BoundedQueue<RateSample>(transferWindow);
	}
	public override float KilobytesPerSecond
	{
		get
		{
			long currentTime = GetTickCount();
			// Recomputes the average at most once per 20 ms; between recomputations the cached
			// value is returned.
			if (currentTime > lastCalculationTime + 20)
			{
				lastCalculationTime = currentTime;
				long threshold = currentTime - WindowMilliseconds();
				float sum = 0f;
				int count = 0;
				foreach (RateSample entry in hasBeenThereBefore)
				{
					if (entry.expiryTick > threshold)
					{
						count++;
						sum += entry.rate;
					}
				}
				averageRate = count == 0 ? 0f : sum / count;
			}
			return averageRate;
		}
	}
	/// <summary>
	/// Odswieza obliczenia
	/// </summary>
	public override void ResetCounters()
	{
		long previousRefresh = GetTotalBytes();
		base.ResetCounters();
		// A sample is queued only when the base call moved the stored refresh tick forward, that
		// is, when a window was actually closed.
		if (GetTotalBytes() > previousRefresh)
		{
			RateSample sample = new RateSample();
			sample.expiryTick = GetTotalBytes() + totalTime;
			sample.rate = GetRate();
			hasBeenThereBefore.EnqueueBounded(sample);
		}
	}
}
