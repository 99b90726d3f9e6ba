/*
 * Builds and runs the sequence of steps for restoring a SQL Server database from backups. The
 * steps are an optional download of the full and differential backups through Api, then backup
 * verification, an overwrite check and the restore on the target server chosen in the wizard view
 * models. BuildRestorationChain must be called first, because it clears and refills the shared
 * _actions list. RunActions then starts the first action that is not yet done, and each action's
 * Completed event calls RunActions again, so the actions run one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalvoRix.Paths;
using galraRix.Api;
using IBardSQLServerRestoreTool.Model;
using IBardSQLServerRestoreTool.Model.Actions;
using IBardSQLServerRestoreTool.ViewModel;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Utils;

namespace IBardSQLServerRestoreTool
{
	class RestoreService
	{
        public IGalraRix Api { get; set; }
        private SourceSelectionStepVM _sourceSelection = VMsContainer.GetVM<SourceSelectionStepVM>();

        private ICollection<BaseAction> _actions = new List<BaseAction>();
        public IBardVisualRemotePath FullPath { get; set; }
        public IBardVisualRemotePath DiffPath { get; set; }

        /// <summary>
		/// Builds a chain of actions for downloading, verifying and restoring backups
		/// </summary>
		/// <returns>A collection of actions</returns>
        public ICollection<BaseAction> BuildRestorationChain()
        {
            // Because && binds tighter than ||, this reads as two cases. With an IBard source, the
            // differential is restored whenever DiffPath is set. Otherwise a local differential
            // file name must be given and UseDifferential must be on.
            bool restoreDiff = _sourceSelection.UseIBard && DiffPath != null || !_sourceSelection.UseIBard && !string.IsNullOrEmpty(_sourceSelection.DiffBackup) && _sourceSelection.UseDifferential;
            bool needRelocation = false;
            _actions.Clear();

            if (_sourceSelection.UseIBard)
            {
                // The FullDownloaded flag stops a rebuilt chain from downloading the full backup a
                // second time.
                if (FullPath != null && !FullDownloaded)
                {
                    var fullDownload = new DownloadAction(Properties.Resources.DownloadFullInfo, FullPath, Api);
                    fullDownload.Completed += (e, p) =>
                        {
                            // The local path of the downloaded file is written back to the source
                            // selection, so the verify and restore actions that follow work on the
                            // file on disk.
                            _sourceSelection.FullBackup = fullDownload.LocalPath;
                            FullDownloaded = true;
                        };
                    _actions.Add(fullDownload);
                }
                if (DiffPath != null && !DiffDownloaded)
                {
                    var diffDownload = new DownloadAction(Properties.Resources.DownloadDiffInfo, DiffPath, Api);
                    diffDownload.Completed += (e, p) =>
                        {
                            _sourceSelection.DiffBackup = diffDownload.LocalPath;
                            _sourceSelection.UseDifferential = true;
                            DiffDownloaded = true;
                            // The Api is disconnected in the differential download's handler, not
                            // in the full download's.
                            VMsContainer.GetVM<DownloadSelectionStepVM>().DisconnectApi();
                        };
                    _actions.Add(diffDownload);
                }
                else
                {
                    // This branch runs when DiffPath is null or the differential has already been
                    // downloaded, and in both cases it switches UseDifferential off.
                    _sourceSelection.UseDifferential = false;
                }
            }

            var targetSelection = VMsContainer.GetVM<TargetSelectionStepVM>();
            // SQL Server authentication passes the login and password, and every other
            // authentication type uses the server name only.
            ServerConnection connection = targetSelection.AuthenticationType == JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces.AuthenticationType.SqlServer
                ? new ServerConnection(targetSelection.SelectedServer, targetSelection.Login, targetSelection.Password)
                : new ServerConnection(targetSelection.SelectedServer);
            var server = new Server(connection);
            _actions.Add(new VerifyBackupFilesAction(server));
            var connectAndCheck = new OverwriteCheckAction(server);
            connectAndCheck.Completed += (e, p) => needRelocation = connectAndCheck.NeedRelocation; 
            _actions.Add(connectAndCheck);
            // The full restore is given the restoreDiff flag and the overwrite-check instance
            // itself, so it can read that check's result.
            _actions.Add(new RestoreFullAction(server, restoreDiff, connectAndCheck ));
            if (restoreDiff)
            {
                _actions.Add(new RestoreDifferentialAction(server));
            }
        	return _actions;
        }
		public bool Success { get; set; }
        public bool NeedDownload { get; set; }
        public bool FullDownloaded { get; set; }
        public bool DiffDownloaded { get; set; }
        /// <summary>
        /// Sequantially starts all actions from _actions collection
        /// if action completed - go to next one
        /// </summary>
        public void RunActions()
        {
            foreach (var action in _actions)
            {
                // The Done check lets each call skip finished actions and resume at the first
                // pending one.
                if (!action.Done)//start the first action that is not done yet
                {
                    // The handler is attached before DoAction starts, so a completion raised
                    // during DoAction still advances the chain.
                    action.Completed += action_Completed;
                    action.DoAction();
                    return;
                }
            }
            // If any action collected an exception, the run stops here without setting Success,
            // deleting files or showing the message.
            if (_actions.Any(act => act.CollectedException != null))
            {
                return;
            }
            Success = true;
            // A failed file deletion is only logged, and the success message is still shown.
            try//If all right - remove backup files
            {
                if (VMsContainer.GetVM<SettingsSelectionStepVM>().RemoveAfterSuccess)
                {
                    File.Delete(_sourceSelection.FullBackup);
                    if (!string.IsNullOrEmpty(_sourceSelection.DiffBackup))
                    {
                        File.Delete(_sourceSelection.DiffBackup);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
            }
            MessageBoxHelper.ShowInfo(Properties.Resources.RecoverySucesfullyCompleted);
        }

        private void action_Completed(object sender, EventArgs e)
        {//When one action completed go to the next one
            (sender as BaseAction).Completed -= action_Completed;
            RunActions();
        }
	}
}
