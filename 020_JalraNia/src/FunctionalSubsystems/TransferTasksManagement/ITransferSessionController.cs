namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Used to control transfers without global references
	/// </summary>
	public interface ITransferSessionController
	{
		/// <summary>
		/// Assigns actual transfer session to this controller.
		/// </summary>
		ITransferSession Session { set; }

		/// <summary>
		/// Write-only; it mirrors the paused state into the controller.
		/// </summary>
		bool IsPaused { set; }

		/// <summary>
		/// Gets current available operations on transfer session.
		/// </summary>
		/// <returns></returns>
		IAvailableOperationsInfo GetAvailableOperations();

        /// <summary>
	    /// Gets current transfer session.
	    /// </summary>
	    JalraNia.RemoteCommunication.RSync.IRemoteActionSession GetTransferSession();
	}
}
