namespace ServiceClientCommon
{
	#region using directives

	using System;
	using JalraNia.Configuration;
	using JalraNia.FunctionalSubsystems.Reporting;
	using JalraNia.HighLevelLogic.GUI;
	using JalraNia.Proxy;
	using JalraNia.RemoteCommunication;

	#endregion

	public interface IServiceAdministrator
	{
		IIB24Profiles ProfilesManager { get; set; }

		string CurrrentUserDirectory { get; }

		string UserDataDirectory { get; }

		string TempDirectory { get; }

		string SharedDataDirectory { get; }

		IStaticDataProvider StaticDataProvider { get; }

		IProxyProperties ProxyProperties { get; set; }

		bool SingleProcess { get; }

		IAutoUpdater AutoUpdaterService { get; }

		IServersAddressing ServersAddressing { get; }

		IAsyncResult BeginLogon(IAuthCredentials credentials, string sidToLogout, bool saveCredentials,
								AsyncCallback callback, object state);

		IServiceFacade EndLogin(IAsyncResult result);

		/// <summary>
		///     Restart service - the only way to use profile configuration that was modified during session
		/// </summary>
		void RequestRestart();

		/// <summary>
		///     Checks if the API assembly can register the GUI in the shell.
		/// </summary>
		/// <param name="pathProcessImage">
		///     image is only a process that uses specific API and loads it dinamically. In case of the
		///     executing method this parameter is absent.
		/// </param>
		/// <param name="guiContext">context that includes method name, context assembly</param>
		ApplicationTrustLevel CanUseApi(string pathProcessImage, GuiProviderContext guiContext);

		IServiceFacade FindLoggedUser(string profileHash);

		IServiceFacade FindLoggedUserWithGUI(IAuthCredentials credentials);

		IServiceFacade FindLoggedUserWithGUI(string sid);

		void SendReport(string message, LogCollection logsCollection);
	}
}
