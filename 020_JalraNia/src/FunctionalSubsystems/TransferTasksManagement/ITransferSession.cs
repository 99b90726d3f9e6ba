/*
 * Controls and observes one transfer session. It exposes connection and pause state, pause, resume
 * and stop calls, the task now running, statistics, the count of tasks left and an idle flag. An
 * event fires when tasks are added.
 */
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

using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface ITransferSession
	{
		bool IsConnectionAlive { get; }
		bool IsPaused {get;}

		void Pause();

		void Resume();

		void Stop();

		/// <summary>
		/// Tells which of pause, stop and resume apply at this moment.
		/// </summary>
		IAvailableOperationsInfo GetAvailableOperations();

		ITransferTask CurrentTaskInfo {get;}

		TransferSessionStatistics CurrentStatistics{ get; }

		int TaskLeft{ get; }

		bool Idle{ get; }

		event EventHandler<TransferTasksAddedEventArgs> TasksAdded;
	}
}
