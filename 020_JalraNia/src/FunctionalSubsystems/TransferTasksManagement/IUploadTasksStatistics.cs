/*
 * Creates and tracks upload transfer groups and their statistics. It has Start and Stop calls and
 * hands out new task Guids. Groups can be found by file or database id and checked by Guid, and
 * their logs can be looked up by group Guid. A stopped upload session is signalled through
 * OnUploadSessionStopped and the UploadSessionStopped event.
 */
using System;
using Utils.Chronic;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public interface IUploadTasksStatistics
    {
        void Start();

        void Stop();

        Guid GenerateNewTaskGuid();

        /// <remarks>
        ///  Returns false on error in subsystem construction.
        /// </remarks>         
        bool Valid { get; }

        Guid Id { get; }

        ChronServant TransferStatisticsQSSN { get; }

        /// <summary>
        /// Each group kind has an overload with and without a caller-supplied group Guid. The
        /// database and files kinds also take a long id.
        /// </summary>
        ITransferGroup CreateTransferGroup(ISourceConnection connection, GuiProviderContext guiCtx);
        ITransferGroup CreateTransferGroup(Guid transferGroup, ISourceConnection connection, GuiProviderContext guiCtx);
        ITransferGroup CreateDbTransferGroup(long backupId, ISourceConnection connection, GuiProviderContext guiCtx);
        ITransferGroup CreateDbTransferGroup(Guid transferGroup, long backupId, ISourceConnection connection, GuiProviderContext guiCtx);
        ITransferGroup CreateFilesTransferGroup(long backupId, ISourceConnection connection, GuiProviderContext guiCtx);
        ITransferGroup CreateFilesTransferGroup(Guid transferGroup, long fileId, ISourceConnection connection, GuiProviderContext guiCtx);

        /// <summary>
        /// Lookup returns the group and, through the out parameter, a preparing handle that is
        /// later given back with ReleaseHandle.
        /// </summary>
        ITransferGroup FindFileTransferGroup(long fileId, out ITransferGroupPreparingHandle preparingHandle);
        ITransferGroup FindDbTransferGroup(long fileId, out ITransferGroupPreparingHandle preparingHandle);

        bool ExistsTransferGroup(Guid guid);

        bool ExistsTransferId(Guid guid);

        DateTime GetOldestTransferTask(string driveRootString);

        event EventHandler<EventArgs> UploadSessionStopped;

        void OnUploadSessionStopped();

        ITransferGroupLog FindTransferLog(Guid transferGroup);
    }
}
