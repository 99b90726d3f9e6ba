/*
 * Reports the data provider and rsync as alive unconditionally; both properties return true.
 */
using ServiceClientCommon;

namespace ElriDor
{
  [System.Serializable]
  internal class DefaultServersAvaliabilityStateProvider : IServersAvaliabilityStateProvider
  {
    public bool IsDataProviderAlive { get { return true; } }
    public bool IsRsyncAlive { get { return true; } }
  }
}
