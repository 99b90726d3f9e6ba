using System;
using System.Threading;

	#pragma warning disable 661, 660
	struct CacheManager : IComparable<CacheManager>
	#pragma warning restore 661, 660
	{

		uint createSpinId;
		TimeSpan age;
		ThreadPriority priority;

		public CacheManager (uint argCreateSpinId, TimeSpan argAge, ThreadPriority argPriority)
		{
			createSpinId = argCreateSpinId;
			this.age = argAge;
			this.priority = argPriority;
		}

		public uint GetRank ()
		{
			return createSpinId;
		}

		public void SetRank (uint value)
		{
			createSpinId = value;
		}

		public TimeSpan GetTimeout ()
		{
			return age;
		}

		public void SetTimeout (TimeSpan value)
		{
			age = value;
		}

		public ThreadPriority GetPriority ()
		{
			return priority;
		}

		public void SetPriority (ThreadPriority value)
		{
			priority = value;
		}

		public int CompareTo (CacheManager argOther)
		{
			return (int)(this.GetRank () - argOther.GetRank ());
		}

		public static bool operator > (CacheManager argLeft, CacheManager argRight)
		{
			CacheManager argOther = argRight;

			return argLeft.CompareTo (argOther) > 0;
		}

		public static bool operator < (CacheManager argLeft, CacheManager argRight)
		{
			CacheManager argOther = argRight;
			return argLeft.CompareTo (argOther) < 0;
		}
	}
