using System;
using System.Collections.Generic;

namespace IBardSQLServerRestoreTool.Model
{
    /// <summary>
    /// Holds one instance of each view model (and of the restore service) for the whole tool, so
    /// that the steps read each other's choices. An instance is made on its first request.
    /// </summary>
    static class VMsContainer
    {
        static readonly Dictionary<Type, object> _vms = new Dictionary<Type, object>();

        public static T GetVM<T>() where T : new()
        {
            lock (_vms)
            {
                object vm;
                if (!_vms.TryGetValue(typeof(T), out vm))
                {
                    vm = new T();
                    _vms[typeof(T)] = vm;
                }
                return (T)vm;
            }
        }
    }
}
