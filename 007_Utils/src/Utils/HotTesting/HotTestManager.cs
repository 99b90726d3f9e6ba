using System.Collections.Generic;

namespace Utils.HotTesting
{
    /// <summary>
    /// Holds the preconditions the hot tests run against. Remove drops those of a dependency (for
    /// instance the client API session at logon), so they are fulfilled afresh.
    /// </summary>
    public class HotTestManager
    {
        private static readonly HotTestManager _instance = new HotTestManager();

        private readonly object _lock = new object();
        private readonly List<IHotTestPrecondition> _preconditions = new List<IHotTestPrecondition>();

        public static HotTestManager Instance
        {
            get { return _instance; }
        }

        public void Add(IHotTestPrecondition precondition)
        {
            lock (_lock)
                _preconditions.Add(precondition);
        }

        public void Remove(TestDependency dependency)
        {
            lock (_lock)
                _preconditions.RemoveAll(p => p.Dependency == dependency);
        }
    }
}
