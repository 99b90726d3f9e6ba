using System;
using System.Windows.Forms;

using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic;

using JalraNia.RemoteCommunication.RSync;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;
using Microsoft.Win32;

using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;


namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Owns the upload and download queues and sessions.
	/// </summary>
	public interface ITransferTasksManager
	{

	    /// <summary>
	    /// Tests queued tasks against the predicate.
	    /// </summary>
	    bool Exists(Predicate<ITransferTask> taskPredicate);
        
        /// <summary>
        /// Adds task to upload/download queue for processing.
        /// </summary>
        /// <param name="transferTask"></param>
        /// <returns></returns>
        bool AddToQueue(ITransferTask transferTask);

        /// <summary>
        /// Adds task to upload/download queue for processing.
        /// </summary>
        /// <param name="transferTask"></param>
        /// <param name="transferTaskRecoveryInfo"></param>
        /// <param name="crashRecoveryHandle"></param>
        /// <returns></returns>
        bool AddToQueue(ITransferTask transferTask, ICrashRecoveryInfo transferTaskRecoveryInfo, ICrashRecoveryInfoHandle crashRecoveryHandle);

		/// <summary>
		/// Adds and executes transfertask immediately.
		/// </summary>
		/// <param name="transferTask"></param>
		/// <returns>Current transfer session.</returns>
		ITransferSession ExecuteTaskImmediately(ITransferTask transferTask);

        /// <summary>
        /// Provides information about actual download session.
        /// </summary>
        ITransferSession DownloadSession { get; }

        /// <summary>
        /// Provides information about actual upload session.
        /// </summary>
        ITransferSession UploadSession { get; }


	    /// <summary>
	    /// Excludes the task currently being transferred; dispose the list after enumerating it.
	    /// </summary>
	    ITransferTasksList TasksList { get; }

        /// <summary>
        /// Returns the token of upload process.
        /// Empty token means that the upload process is stopped/stops and no new commit task will be created.
        /// </summary>
        /// <returns></returns>
        ITransferToken GetUploadToken();

		/// <summary>
		/// Handy method to be invoked to ensure all sessions are started.
		/// </summary>
		void StartTransferSessions();

		/// <summary>
		/// Shutdowns all sessions.
		/// </summary>
		void Shutdown();
	}

}
