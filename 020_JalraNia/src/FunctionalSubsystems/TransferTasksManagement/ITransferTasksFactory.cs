using System;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using JalraNia.HighLevelLogic.GUI;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// This interface provide standard methods for creation of <see cref="ITransferTask"/>
	/// objects. They provides easy creation of <see cref="ISynchronizationTask"/> on download and
	/// upload operations.
	/// </summary>
	public interface ITransferTasksFactory
	{
        #region Download Operation

        /// <summary>
        /// Provides creation of basic <see cref="ISynchronizationTask"/> on local server.
        /// </summary>
        /// <param name="remotePath">Path for desired object on remote server.</param>
        /// <param name="localTargetPath">Target path for file on local server.</param>
        /// <param name="downloadOverwriteDecisionProvider">Set choice for overwriting object.</param>
        /// <param name="action">Type of operation.</param>
        /// <returns><see cref="ISynchronizationTask"/> object.</returns>
        IDownloadTransferTask CreateDownloadTask(IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath,
			IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, TransferAction action, int trialNumber,
            GuiProviderContext guiCtx);

		/// <summary>
		/// Provides creation of update <see cref="ISynchronizationTask"/> on local server.
		/// </summary>
		/// <param name="remotePath">Path for desired object on remote server.</param>
		/// <param name="localTargetPath">Target path for file on local server.</param>
		/// <param name="synchronizationRoot">Provides additional information about parameters for synchronization.</param>
		/// <param name="transferGroup">Group of the newly created transfer.</param>
		/// <param name="downloadOverwriteDecisionProvider">Set choice for overwriting object.\</param>
		/// <param name="action">Type of operation.</param>
		/// <returns><see cref="ISynchronizationTask"/> object.</returns>
        IDownloadTransferTask CreateUpdateTask(IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath,
            ISynchronizationRoot synchronizationRoot, ITransferGroup transferGroup, IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, TransferAction action, int trialNumber,
            GuiProviderContext guiCtx);

		/// <summary>
		/// Provides creation of download previous version <see cref="ISynchronizationTask"/> on local server.
		/// </summary>
		/// <param name="versionData"></param>
		/// <param name="remotePath">Path for desired object on remote server.</param>
		/// <param name="localTargetPath">Target path for file on local server.</param>
		/// <param name="downloadOverwriteDecisionProvider">Set choice for overwriting object.\</param>
		/// <returns><see cref="ISynchronizationTask"/> object.</returns>
        IDownloadTransferTask CreateDownloadPreviousVersionTask(IRemoteFileVersionData versionData, IBardVisualRemotePath remotePath, IBardLocalPath localTargetPath,
            IDownloadOverwriteDecisionProvider downloadOverwriteDecisionProvider, int trialNumber,
            GuiProviderContext guiCtx);
        #endregion Download Operation

        #region Upload Operation

        /// <summary>
        /// Provides creation of <see cref="ISynchronizationTask"/> on for upload operation.
        /// </summary>
        /// <param name="localPath">Path for desired object on local server.</param>
	    /// <param name="localElement">Information about desired object on local server.</param>
        /// <param name="targetRemotePathBase">Target path for file on remote server.</param>
        /// <param name="remoteName"></param>
        /// <param name="transferAction">Type of operation.</param>
        /// <param name="addItemEffect">Type of operation on the remote directory</param>
		/// <param name="uploadOverwriteDecisionProvider">Set choice for overwriting object.</param>
        /// <param name="remoteFileDescription"></param>
        /// <param name="forceVSS">Descirbes if VSS should be created.</param>
	    /// <param name="token"></param>
        /// <param name="trialNumber"></param>
        /// <param name="uploadTransferGroup"></param>
        /// <param name="originalCreationTime"></param>
        /// <returns><see cref="ISynchronizationTask"/> object.</returns>
	    IUploadTransferTask CreateUploadTask(IBardLocalPath localPath, IFSInfo localElement,
			IBardVisualRemotePath targetRemotePathBase, string remoteName, TransferAction transferAction,
			AddItemEffect addItemEffect, IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider, RemoteFileDescription remoteFileDescription, bool forceVSS, ITransferToken token, int trialNumber, ITransferGroup uploadTransferGroup, DateTime originalCreationTime);

        /// <summary>
        /// Provides creation of <see cref="ISynchronizationTask"/> on for commit operation
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="localElement"></param>
        /// <param name="targetRemotePathBase"></param>
        /// <param name="remoteName"></param>
        /// <param name="transferAction"></param>
        /// <param name="addItemEffect"></param>
        /// <param name="uploadOverwriteDecisionProvider"></param>
        /// <param name="remoteFileDescription"></param>
        /// <param name="forceVSS"></param>
        /// <param name="token"></param>
        /// <param name="trialNumber"></param>
        /// <param name="uploadTransferGroup"></param>
        /// <returns></returns>
        IUploadTransferTask CreateCommitTask(IBardLocalPath localPath, IFSInfo localElement,
			IBardVisualRemotePath targetRemotePathBase, string remoteName, TransferAction transferAction,
			AddItemEffect addItemEffect, IUploadOverwriteDecisionProvider uploadOverwriteDecisionProvider,
			RemoteFileDescription remoteFileDescription, bool forceVSS, ITransferToken token, int trialNumber,
			ITransferGroup uploadTransferGroup);


		#endregion Upload Operation

	}
}
