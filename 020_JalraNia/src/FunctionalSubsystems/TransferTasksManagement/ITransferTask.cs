/*
 * One upload or download transfer with its id, paths, sizes, progress, bitrate, dates, action,
 * statuses and direction. It raises events for updates and connection failures. It is started
 * inside a session the caller supplies and can then be paused, resumed, stopped or hibernated. It
 * also exposes its token, extended state, trial number and links to crash recovery data.
 */
using System;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;
using System.IO;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication.RSync;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public interface ITransferTask
    {
        Guid Id { get; }
        IBardVisualRemotePath RemotePath { get; }
        IBardLocalPath LocalPath { get; }
        long Size { get; }
        long SizeOnCreation { get; }
        float Progress { get; }
        float Bitrate { get; }    // B/s

        DateTime CreationDate { get; }
        DateTime CompletionDate { get; } // jak ustawione to data w ktorej propagacja zakonczyla sie sukcesomer  albo inaczej
        
        TransferAction Action { get; }
        TransferStatus Status { get; }
        QueueStatus QueueStatus { get; }
        TransferDirection Direction { get; }

	    event EventHandler<TransferTaskUpdatedEventArgs> Updated;
	    event EventHandler<ConnectionFailedEventArgs> ConnectionFailed;

	    bool NeedsNewSession { get;}
        /// <summary>
        /// The caller passes the remote action session the task runs in; NeedsNewSession is the
        /// task's own flag about sessions.
        /// </summary>
        void Start(IRemoteActionSession transferSession);
        void Pause();
        void Resume();
        void Stop();
        void Hibernate();
        bool BecameObsolete { get; }
        ITransferToken Token { get; }
        ExtendedTTState ExtendedState { get; }

        /// <summary>
        /// Rebinding takes existing recovery info, its handle and the manager, whereas
        /// SuggestCreatingRecoveryInfo receives only the manager.
        /// </summary>
        void RebindRecoveryInfo(ICrashRecoveryInfo info, ICrashRecoveryInfoHandle handle, ICrashRecoveryManager manager);
        void SuggestCreatingRecoveryInfo(ICrashRecoveryManager manager);
        void OnRemovedFromQueue(bool ommited);

        //Exception to rethrow after asynchronous group obsoletion
        Exception LastException { get; }

        GuiProviderContext GuiContext { get;}

        

        StreamWriter TestWriter { get; set; }
        int TrialNumber { get; }

    }
}
