/*
 * Defines the facade that IServiceAdministrator.EndConnect hands back to a connected caller, and
 * the event args that report which servers are reachable. ServersAvailabilityChangedEventArgs is
 * both the payload of ConnectionStateChanged and an IServersAvaliabilityStateProvider. A handler
 * can therefore keep the args as the current availability state, which has the same shape the
 * ServersAvaliability property returns. The interface groups account operations, shell
 * registration of GUI providers, and getters for the subsystems behind the facade.
 */
namespace ServiceClientCommon
{
	#region using directives

	using System;
	using System.Collections.Generic;
	using IBardCore;
	using JalraNia.Configuration;
	using JalraNia.CrashRecovery;
	using JalraNia.FunctionalSubsystems;
	using JalraNia.FunctionalSubsystems.CredentialsStore;
	using JalraNia.FunctionalSubsystems.DatabaseBackup;
	using JalraNia.FunctionalSubsystems.LocalDBManagement;
	using JalraNia.FunctionalSubsystems.Reporting;
	using JalraNia.FunctionalSubsystems.TransferTasksManagement;
	using JalraNia.HighLevelLogic;
	using JalraNia.HighLevelLogic.BGSynchronizationManagement;
	using JalraNia.HighLevelLogic.GUI;
	using JalraNia.RemoteCommunication;
	using JalraNia.TaskScheduler;
	using IBardHighLevel;
	using MiddleLayerSubsystems.Crypt;
	using Utils;

	#endregion

	/// <summary>
	/// Serializable, so it can be copied by value when the event is raised across remoting. Both
	/// flags are readonly and fixed at construction.
	/// </summary>
	[Serializable]
	public class ServersAvailabilityChangedEventArgs : EventArgs, IServersAvaliabilityStateProvider
	{
		private readonly bool _dataProviderAlive;
		private readonly bool _rsyncAlive;

		/// <summary>
		/// Values are stored as given; for example (true, false) makes IsDataProviderAlive true and
		/// IsRsyncAlive false.
		/// </summary>
		public ServersAvailabilityChangedEventArgs(bool dataProviderAlive, bool rsyncAlive)
		{
			_dataProviderAlive = dataProviderAlive;
			_rsyncAlive = rsyncAlive;
		}

		public bool IsDataProviderAlive { get { return _dataProviderAlive; } }

		public bool IsRsyncAlive { get { return _rsyncAlive; } }
	}

	public interface IServiceFacade
	{
		#region Common API

		void ChangePassword(string oldPassword, string newPassword);

		IAccount GetAccountInformation();

		ICollection<IUser> FindUsers(string login, string name, string surname, string city);

		void SavePassword(IB24Credentials newCredentials, bool setAsDefaultIfNoDefault);

		void CheckProfileDuplicate(string loginString, string userName, string userEmail, string sid);

		string GetNewestVersionNumber();

		ILoggedUserContext LoggedUserContext { get; }

		IGuiDispatcher GuiDispatcher { get; }

		ISidCredentials Credentials { get; }

		CryptingProperties CryptingProperties { get; }

		/// <summary>
		/// Has the same interface type the event args implement, so the polled state and change
		/// notifications are read the same way.
		/// </summary>
		IServersAvaliabilityStateProvider ServersAvaliability { get; }

		string PrepareLogsPack();

		void SendLogsReport(string message);

		#endregion

		#region shell specific features

		/// <summary>
		/// Takes a host address, next to the overload that takes an IGuiProvider instance. Only the
		/// instance form has an UnRegisterProvider counterpart.
		/// </summary>
		void RegisterProvider(string guiProviderHostAddress);

		void RegisterProvider(IGuiProvider guiProvider);

		void UnRegisterProvider(IGuiProvider guiProvider);

		/// <summary>
		///     Checks if the API assembly can register the GUI in the shell.
		/// </summary>
		/// <param name="pathProcessImage">
		///     image is only a process that uses specific API and loads it dinamically. In case of the
		///     executing method this parameter is absent.
		/// </param>
		/// <param name="context">context that includes method name, context assembly</param>
		ApplicationTrustLevel CanUseApi(string pathProcessImage, GuiProviderContext context);

		#endregion

		Features AvailableFeatures { get; }

		ISynchronizationDatabase SynchronizationDatabase { get; }

		ISynchronizationManager BackgroundSynchronization { get; }

		ICrashRecoveryManager CrashRecoveryManager { get; }

		UserMessagesChronServant UserMessagesManager { get; }

		ProfileConfiguration ProfileConfiguration { get; }

		ITransferSession DownloadSession { get; }

		ITransferTasksManager TasksManager { get; }

		ITransferSession UploadSession { get; }

		IUserActionsFacade UserActionsFacade { get; }

		IUserQueriesFacade UserQueriesFacade { get; }

		ISQLServerBackupFeature SQLServerBackup { get; }

		IScheduler ScheduleFacade { get; }

		ICredentialsStore CredentialsStore { get; }

		ITaskManagementFacade TaskManagementFacade { get; }

		AbstractPackageCompressionFeature PackageCompressionFeature { get; }

		/// <summary>
		/// Returns regulation message if repart must be done, else null
		/// </summary>
		string CheckRegulations();

		/// <summary>
		/// Delivers ServersAvailabilityChangedEventArgs, whose two flags a handler can read
		/// directly or through IServersAvaliabilityStateProvider.
		/// </summary>
		event EventHandler<ServersAvailabilityChangedEventArgs> ConnectionStateChanged;
	}
}
