/*
 * CheckFirstTime returns true to the first caller across all threads and false to every later one.
 */
using System;

namespace Utils
{
	public class ThreadSafeDisposeController
	{
		Object mutex = new Object();
		bool firstCheck = true;

		public bool CheckFirstTime()
		{
			lock (mutex)
			{
				if (firstCheck)
				{
					firstCheck = false;
					return true;
				}
				return false;
			}
		}
	}
}
