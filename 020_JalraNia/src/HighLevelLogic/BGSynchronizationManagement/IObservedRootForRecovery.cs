/*
 * Exposes the read-only local path of an observed root kept for recovery.
 */
using RalvoRix.Paths;

namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
    public interface IObservedRootForRecovery
    {
        IBardLocalPath LocalPath
        { 
            get;
        }
    }
}
