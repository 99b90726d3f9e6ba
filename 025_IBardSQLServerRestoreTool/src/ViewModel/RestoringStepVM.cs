/*
 * Runs the restore step: StartRecovery asks the shared RestoreService to build its action chain,
 * publishes that chain through Actions, runs it, then raises RestoreCompleted.
 */
using System;
using System.Collections.Generic;
using IBardSQLServerRestoreTool.Model.Actions;
using IBardSQLServerRestoreTool.ResourceStrings;
using IBardSQLServerRestoreTool.Model;

namespace IBardSQLServerRestoreTool.ViewModel
{
    class RestoringStepVM : BaseStepVM
    {
        ICollection<BaseAction> _actions;

        public event EventHandler<EventArgs> RestoreCompleted;

        public ICollection<BaseAction> Actions
        {
            get { return _actions; }
            set { Set(() => this.Actions, ref _actions, value); }
        }

        public void StartRecovery()
        {
            // Back navigation is cleared for the run and set again, to the settings step, only
            // when the run failed.
            this.PreviousStep = null;
            RestoreService restorationManager = VMsContainer.GetVM<RestoreService>();
            this.Actions = restorationManager.BuildRestorationChain();
            restorationManager.RunActions();
            this.PreviousStep = restorationManager.Success ? null : VMsContainer.GetVM<SettingsSelectionStepVM>();
            this.OnRestoreCompleted();
        }

        private void OnRestoreCompleted()
        {
            if (this.RestoreCompleted != null)
            {
                // Handlers run synchronously on the thread that called StartRecovery.
                this.RestoreCompleted(this, EventArgs.Empty);
            }
        }
    }
}
