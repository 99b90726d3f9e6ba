/*
 * Gives the WPF layer access to previous versions of a remote file through an injected service
 * facade, which Unity supplies through Inject before any other call. Listing versions and looking
 * up the local path go straight to the facade. Deleting or downloading a single version runs
 * through a LongOperationWorker. Removing all versions runs on a thread-pool thread and raises
 * AllVersionsRemoved on that thread when the facade reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication;
using IBardHighLevel.UserActionsFacadeHelpers;
using ServiceClientCommon;
using Utils;

using Unity;

namespace selriFen.WPF_Model.Services
{
	class VersioningService : IBardClient.WPF_Model.ServiceBase
	{
		#region fields

		private readonly LongOperationWorker _longOperationWorker = new LongOperationWorker();
		private IServiceFacade _serviceFacade;
		#endregion

		[InjectionMethod]
		public void Inject(IServiceFacade serviceFacade)
		{
			_serviceFacade = serviceFacade;
		}

		public IEnumerable<IRemoteFileVersionData> GetVersionsByPath(IBardVisualRemotePath iBardPath)
		{
			// The main version is filtered out lazily, as the caller enumerates the sequence.
			return _serviceFacade.UserQueriesFacade.GetFileVersions(iBardPath, WpfGuiProvider.CurrentContext).Where((v)
			                                                                                                       => !v.IsMainVersion);
		}

		public void RemoveVersion(IBardVisualRemotePath iBardPath, IRemoteFileVersionData versionData)
		{
			_longOperationWorker.
				DoLongOperation(() =>
				                _serviceFacade.UserActionsFacade.DeletePreviousVerion(
				                	iBardPath, versionData, WpfGuiProvider.CurrentContext));
		}

		public void DownloadVersion(IBardVisualRemotePath iBardPath, IRemoteFileVersionData versionData)
		{
			_longOperationWorker.
				DoLongOperation(() =>
				                _serviceFacade.UserActionsFacade.DownloadPreviousVersion(
				                	iBardPath, versionData, WpfGuiProvider.CurrentContext));
		}

		public string GetLocalPath(IBardVisualRemotePath iBardPath)
		{
			return _serviceFacade.UserQueriesFacade.GetSynchronizedElementLocalPath(iBardPath);
		}

		public void RemoveAllVersions(IBardVisualRemotePath path)
		{
			ThreadPool.QueueUserWorkItem(a=>
				{
					try
					{
						// The handle is held only for the delete and is disposed afterwards; the
						// facade receives its internal path, not the visual one.
						using (var handle = _serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(path))
						{
							var br = _serviceFacade.UserActionsFacade.DeleteAllPreviousVersions(
																	handle.GetInternalPath(),
															        WpfGuiProvider.CurrentContext);
							// A false result raises no event and shows no error.
							if (br)
							{
								InvokeAllVersionsRemoved();
							}
						}
					}
			        catch (Exception e)
			        {
						// Errors cannot reach the caller from the pool thread, so they are shown
						// through the facade's GUI for the current context and then logged.
						_serviceFacade.GuiDispatcher.GetGui(WpfGuiProvider.CurrentContext).ShowErrorMessage(e);
						Logger.WriteException(_serviceFacade.LoggedUserContext,  e);
			        }
				});
		}
		public event EventHandler AllVersionsRemoved;

		public void InvokeAllVersionsRemoved()
		{
			// Copying the delegate first means that an unsubscribe between the check and the call
			// cannot leave a null handler to invoke.
			var handler = AllVersionsRemoved;
			if (handler != null) handler(this, EventArgs.Empty);
		}
	}
}
