using System;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Represents a group of UploadTransferTasks.
	/// Acts as a mediator between tasks, session and engine (Recovery and Frontend).
	/// </summary>
	/// <remarks>
	/// Instead of checking if a TransferTask is in recovery, add it to recovery
	/// whenever an AddUploadTransferTask has been called (in caller, make a decision
	/// whether to resume or add to recovery).
	/// Also instead of having a confusing flow with adding to session,
	///  preparing recovery, adding to recovery, have additional layer of
	/// indirection. The responsibility for creating transfers and transfergroups
	/// will be moved to SynchronizationTasksProcessor.
	/// </remarks>
	public interface ITransferGroup
	{
		/// <summary>
		/// Identifies the group, for example when looking it up through FindTransferLog.
		/// </summary>
		Guid TransferGroupId { get; }

		ITransferGroupLog Log { get; }

		ISourceConnection SourceConnection { get; set; }

		/// <summary>
		/// Once Obsoleted is set, GroupObsoleted is raised; CheckGroupObsoletion re-evaluates the
		/// condition.
		/// </summary>
		bool Obsoleted { get; }
		bool WasAnyFileAdded { get; }
		event EventHandler<EventArgs> GroupObsoleted;
		void AddTransferTask(ITransferTask task);
		void DeleteTransferTask(Guid transferId);
		bool ContainsTransferTask(Guid transferId);
		/// <summary>
		/// While a preparing handle is held the group expects more tasks and should not be treated
		/// as finished.
		/// </summary>
		bool WaitingForTasks { get; }
		ITransferGroupPreparingHandle CreatePreparingHandle();

		void CheckGroupObsoletion();

		/// <summary>
		/// These calls report server confirmation of the satisfaction-need act and of its
		/// fulfillment.
		/// </summary>
		bool OnReportSSNActConfirmed();

		bool OnReportSSNFulfillmentConfirmed();

		GuiProviderContext GuiContext { get;}

		
	}
}
