/*
 * Returns the static ManagerInstance through an instance method, which callers in another
 * AppDomain reach by proxy.
 */
using System;

namespace Utils.HotTesting
{
    public class HotTestManagerProvider: MarshalByRefObject, IHotTestManagerProvider
    {
        public static HotTestManager ManagerInstance;

        public HotTestManager GetManager()
        {
            return ManagerInstance;
        }
    }
}
