/*
 * Defines two visitor shapes that synchronization code calls on tree nodes. Both receive the same
 * context: the job, a destination change tree, local and remote root paths, a working copy, an
 * element snapshot and a caller-supplied argument.
 */
using JalraNia.HighLevelLogic.BGSynchronizationManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;

/// <summary>
/// Called for a single node; the last flag tells the visitor whether the process has changes.
/// </summary>
internal delegate Outcome<TOutcome> NodeVisitor<TOutcome>
    (
        SyncJobBase syncJob,
        IQuickFSTree destinationChangesTree,
        CymeVelLocalPath localRootPath,
        CymeVelVisualRemotePath rootPath,
        IFSInfo workingCopyForProcess,
        ISynchronizedElement synchronizedElementSnapshot,
        object handlerArgument,
        bool processHasChanges
    );

/// <summary>
/// Called for a parent node and receives the outcome produced so far, so results can be chained
/// upward.
/// </summary>
internal delegate Outcome<TOutcome> ParentVisitor<TOutcome>
    (
        SyncJobBase syncJob,
        IQuickFSTree destinationChangesTree,
        CymeVelLocalPath localRootPath,
        CymeVelVisualRemotePath rootPath,
        IFSInfo workingCopyForProcess,
        ISynchronizedElement synchronizedElementSnapshot,
        object handlerArgument,
        Outcome<TOutcome> previousOutcome
    );
