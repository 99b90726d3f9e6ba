/*
 * Exposes sharing and synchronization queries for remote paths to the WPF layer by forwarding each
 * call to an injected service facade. Unity supplies the facade through the injection method, so
 * every other member expects Inject to have run first. Share and unshare requests run through a
 * LongOperationWorker instead of on the caller's thread. User search and the synchronization
 * checks call the facade directly and return its answer. Sharing actions for a path are fetched on
 * each call with the current WPF GUI context.
 */
using RalvoRix;
using RalvoRix.Paths;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using IBardHighLevel.UserActionsFacadeHelpers;
using ServiceClientCommon;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

using Unity;

namespace selriFen.WPF_Model.Services
{
	class ShareService : IBardClient.WPF_Model.ServiceBase
	{
		private readonly LongOperationWorker _longOperationWOrker = new LongOperationWorker();
		private IServiceFacade _serviceFacade;

		[InjectionMethod]
		public void Inject(IServiceFacade serviceFacade)
		{
			_serviceFacade = serviceFacade;
		}

		public  WPF_ViewModels.ViewModels.Workspace.Items.Lists.ShareUserListVM FindUsers(string name, string surname, string city, string login)
		{
			// Arguments reach the facade in the order login, name, surname, city, which is not
			// this method's own order; the facade's result is wrapped in a list view model.
			return new WPF_ViewModels.ViewModels.Workspace.Items.Lists.ShareUserListVM(_serviceFacade.FindUsers( login, name, surname, city ));
		}

		public  void ShareFile(IBardVisualRemotePath iBardPath, string login, bool read, bool write)
		{
			_longOperationWOrker.DoLongOperation(() => _serviceFacade.UserActionsFacade.ShareFile(iBardPath, login, read, write, WpfGuiProvider.CurrentContext));
		}

		public  void UnShareFileWithUser(IBardVisualRemotePath iBardPath, string login)
		{
			_longOperationWOrker.DoLongOperation(() => GetSharingLogic(iBardPath).UnshareFileWithUser(login));
		}

		public  void UnShareFileWithAllUser(IBardVisualRemotePath iBardPath)
		{
			_longOperationWOrker.DoLongOperation(() => GetSharingLogic(iBardPath).UnshareFileWithAllUsers());
		}

		public bool IsSynchronizedElement(IBardVisualRemotePath iBardPath)
		{
			return _serviceFacade.UserQueriesFacade.IsSynchronized(iBardPath);
		}

		public bool HasSynchronizedChildren(IBardVisualRemotePath iBardPath)
		{
			return _serviceFacade.UserQueriesFacade.HasSynchronizedChildren(iBardPath);
		}

		private IShareElementActions GetSharingLogic(IBardVisualRemotePath iBardPath)
		{
			return _serviceFacade.UserActionsFacade.GetSharingInfo(iBardPath, WpfGuiProvider.CurrentContext);
		}

		public IShareElementActions GetFileSharingInfo(IBardVisualRemotePath iBardPath)
		{
			return GetSharingLogic(iBardPath);
		}
	}
}
