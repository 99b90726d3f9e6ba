/*
 * Queues database backup tasks and shows them one at a time in a DBBackupWizardVM dialog. Tasks
 * wait until ViewModelsCreated is called, and they also wait while a wizard is open; closing the
 * wizard shows the next one. Add, ViewModelsCreated, the Closed handler and RunTasks all lock on
 * this instance, and each dialog is built on a thread-pool thread.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.HighLevelLogic;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs;

namespace selriFen.WPF_Model.ObjectsLists
{
	class DBBackupAddTasksList
	{
		#region Public fuctions and methods

		/// <summary>
		/// Every task is appended; it is shown at once only when the view models are ready and no
		/// wizard is open.
		/// </summary>
		public void Add(DBBackupData task)
		{
			lock (this)
			{
				if (_viewModelsReady && !_windowOpened)
				{
					_list.Add(task);
					RunTasks();
				}
				else
				{
					_list.Add(task);
				}
			}
		}

		#endregion Public

		private readonly List<DBBackupData> _list = new List<DBBackupData>();
		readonly IUserQueriesFacade _userQueriesFacade;
		public DBBackupAddTasksList(IUserQueriesFacade userQueriesFacade)
		{
			_userQueriesFacade = userQueriesFacade;
		}

		bool _viewModelsReady;

		bool _windowOpened;

		DBBackupWizardVM _wizard;
		/// <summary>
		/// Closed is hooked only when the field was still null, that is, on the first wizard
		/// assigned.
		/// </summary>
		DBBackupWizardVM wizard
		{
			get
			{
				return _wizard;
			}
			set
			{
				bool allreadySet = _wizard != null;
				_wizard = value;
				if (!allreadySet)
				{
					_wizard.Closed += _wizard_Closed;
				}
			}
		}

		void _wizard_Closed(object sender, EventArgs e)
		{
			lock (this)
			{
				_windowOpened = false;
				RunTasks();
			}
		}

		public void ViewModelsCreated()
		{
			lock (this)
			{
				_viewModelsReady = true;
				RunTasks();
			}
		}

		private void RunTasks()
		{
			lock (this)
			{
				// Setting _windowOpened ends the loop after one task, so each call shows at most
				// one wizard. The lock is re-entrant, so calls from inside Add and the handlers
				// don't block.
				while (_list.Count > 0 && !_windowOpened)
				{
					ShowDBBackupTaskWindow(_list[0]);
					_list.Remove(_list[0]);
					_windowOpened = true;
				}
			}
		}

		/// <summary>
		/// Shows the DB backup task window.
		/// </summary>
		/// <param name="backupData">The backup task data.</param>
		private void ShowDBBackupTaskWindow(DBBackupData backupData)
		{
			// The work is queued to the thread pool, so RunTasks returns without waiting for the
			// dialog.
			ThreadPool.QueueUserWorkItem(delegate
											 {
												 wizard = VMContainer.Resolve<DBBackupWizardVM>();
												 wizard.DisableNextVMRefreshOnOpen();
												 DBBackupVMsContainer vmContainer = new DBBackupVMsContainer();
												 vmContainer.ConnectionVM.SelectedServer = backupData.ServerName;
												 // UserLoginAuthorization true means SQL Server
												 // authentication with the task's login and password;
												 // false means Windows authentication, and no
												 // credentials are set.
												 vmContainer.ConnectionVM.AuthenticationType = backupData.UserLoginAuthorization ? JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServer : JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.Windows;
												 if (vmContainer.ConnectionVM.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SQLServer)
												 {
													 vmContainer.ConnectionVM.Login = backupData.User;
													 vmContainer.ConnectionVM.Password = backupData.Password;
												 }
												 // A null RemotePath falls back to the user root's
												 // remote path, and the root handle is disposed
												 // afterwards.
												 if (backupData.RemotePath != null)
												 {
													 vmContainer.ConnectionVM.IBardPath = backupData.RemotePath;
												 }
												 else
												 {
													 using (var userRootHandle = _userQueriesFacade.GetUserRootHandle())
													 {
														 vmContainer.ConnectionVM.IBardPath = userRootHandle.GetRemotePath().FullPath;
													 }
												 }
												 if (backupData.ServerName != null)
												 {
													 vmContainer.ConnectionVM.ServersList.Add(backupData.ServerName.ToUpper());
												 }
												 if (backupData.Database != null)
												 {
													 foreach (string dbName in backupData.Database)
													 {
														 vmContainer.DatabasesVm.SelectedDB.Add(new JalraNia.FunctionalSubsystems.DatabaseBackup.DatabaseEntry(dbName));
													 }
												 }
												 wizard.VmsContainer = vmContainer;
												 wizard.OpenDialog();
											 });
		}
	}
}
