/*
 * Describes a synchronization job: its local path, root, filter, element cache, activity flag and
 * change tree. It receives transfer task outcomes, can report pending changes and confirm state,
 * and plans the set of tree actions for a local path.
 */
using System.Collections.Generic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.HighLevelLogic.BGSynchronizationManagement;

internal interface SyncJobBase
{
    CymeVelLocalPath LocalPath();
    void SetLocalPath(CymeVelLocalPath value);
    ISynchronizationRoot SyncRoot();
    IFileFilter FileFilter { get; }
    IElementsCache ElementsCache { get; }
    bool IsActive { get; set; }
    object Tag { get; }
    SynchronizationType SyncType();
    IQuickFSTree QuickTree { get; }
    void ReportOutcome(FileTransferTask transferTask);
    void NotifyOutcome(FileTransferTask transferTask);
    bool HasPendingChanges();
    bool ConfirmState(bool confirmed);
    HashSet<QuickTreeAction> PlanActions(CymeVelLocalPath localPath);
}
