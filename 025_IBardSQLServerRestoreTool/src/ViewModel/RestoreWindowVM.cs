using System;
using System.ComponentModel;
using System.Linq;
using IBardSQLServerRestoreTool.Model;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// The restore window: shows one step at a time and moves between them. Reaching the
    /// restoring step starts the restore off the UI thread.
    /// </summary>
    class RestoreWindowVM : INotifyPropertyChanged
    {
        BaseStepVM _currentStep;

        public event PropertyChangedEventHandler PropertyChanged;

        public BaseStepVM CurrentStep
        {
            get { return _currentStep; }
            private set
            {
                _currentStep = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("CurrentStep"));
                }
            }
        }

        /// <summary>Reads the start switches and shows the first step.</summary>
        public void Open()
        {
            VMsContainer.GetVM<DownloadSelectionStepVM>().ReadStartSwitches(Environment.GetCommandLineArgs().Skip(1).ToList());
            CurrentStep = VMsContainer.GetVM<SourceSelectionStepVM>();
        }

        public void GoNext()
        {
            BaseStepVM next = CurrentStep.NextStep;
            if (next == null)
            {
                return;
            }
            next.PreviousStep = CurrentStep;
            CurrentStep = next;

            var restoring = next as RestoringStepVM;
            if (restoring != null)
            {
                var worker = new BackgroundWorker();
                worker.DoWork += (sender, e) => restoring.StartRecovery();
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    if (e.Error != null)
                    {
                        MessageBoxHelper.ShowError(e.Error);
                    }
                };
                worker.RunWorkerAsync();
            }
        }

        public void GoBack()
        {
            if (CurrentStep.PreviousStep != null)
            {
                CurrentStep = CurrentStep.PreviousStep;
            }
        }
    }
}
