namespace ServiceClientCommon
{
	#region using directives

	using System;
	using System.Collections.Generic;
	using IBardCore;
	using JalraNia.Configuration;
	using JalraNia.FunctionalSubsystems.Reporting;
	using JalraNia.HighLevelLogic.GUI;
	using JalraNia.Proxy;
	using JalraNia.RemoteCommunication;

	#endregion

	public interface IServiceAdministrator
	{
		// The profiles of the logged Windows user (the service keeps them in its IB24Profiles).
		IList<IB24Credentials> GetProfiles(string sid);

		IB24Credentials GetDefaultProfile(string userSid);

		/// <summary>
		/// Returns a bool instead of throwing, so callers must check it.
		/// </summary>
		bool RemoveProfile(string login, string sid);

		void SetAutoLoginGUI(IB24Credentials profile, bool value);

		void SetAutoLoginService(IB24Credentials profile, bool value);

		IURLs GetUrlsByLang();

		string CurrrentUserDirectory { get; }

		string UserDataDirectory { get; }

		string TempDirectory { get; }

		IProxyProperties ProxyProperties { get; set; }

		bool SingleProcess { get; }

		IAutoUpdater AutoUpdaterService { get; }

		/// <summary>
		/// Standard Begin/End pair. EndConnect must receive the IAsyncResult that BeginConnect
		/// returned.
		/// </summary>
		IAsyncResult BeginConnect(ISidCredentials credentials, string sidToLogout,
								AsyncCallback callback, object state);

		IServiceFacade EndConnect(IAsyncResult result);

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

		/// <summary>
		/// Takes the profile hash, despite the parameter name.
		/// </summary>
		IServiceFacade FindServiceFacadeByProfileHash(string profileId);

		/// <summary>
		/// Looks up by the Windows user's sid.
		/// </summary>
		IServiceFacade FindServiceFacadeWithGui(string sid);
	}
}
