/*
 * Holds a refresh priority level together with the minimum time between refreshes and the thread
 * priority for its queue, and orders priorities by the numeric level alone.
 */
using System;
using System.Threading;

namespace CFS.Refreshing {
	struct InternalRefreshPriority : IComparable<InternalRefreshPriority> {
		uint _value;
		TimeSpan _minIntervalBetweenRefreshes;
		ThreadPriority _queueThreadPriority;

		public uint Value {
			get { return _value; }
			set { _value = value;}
		}

		public TimeSpan MinIntervalBetweenRefreshes {
			get { return _minIntervalBetweenRefreshes; }
			set { _minIntervalBetweenRefreshes = value;}
		}

		public ThreadPriority QueueThreadPriority {
			get { return _queueThreadPriority; }
			set { _queueThreadPriority = value;}
		}

		public InternalRefreshPriority(uint value, TimeSpan minIntervalBetweenRefreshes, ThreadPriority queueThreadPriority) {
			_value = value;
			_minIntervalBetweenRefreshes = minIntervalBetweenRefreshes;
			_queueThreadPriority = queueThreadPriority;
		}

		/// <summary>
		/// Only Value is compared. The unsigned difference wraps and is cast back to int, so
		/// comparing 1 with 3 gives the uint 4294967294, which becomes -2, and 1 sorts lower.
		/// </summary>
		public int CompareTo(InternalRefreshPriority other) {
			return (int)(Value - other.Value);
		}

		public static bool operator >(InternalRefreshPriority x, InternalRefreshPriority y) {
			return x.CompareTo(y) > 0;
		}

		public static bool operator <(InternalRefreshPriority x, InternalRefreshPriority y) {
			return x.CompareTo(y) < 0;
		}
	}
}
