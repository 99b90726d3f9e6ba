using System;
using System.ComponentModel;
using System.Windows.Input;
using WpfUtil.Interactiviti;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// A command that runs its work off the UI thread; IsBusy is set while it runs, and CanExecute
    /// lets the view model enable or disable it.
    /// </summary>
    public class BackgroundCommandVM : BaseViewModel
    {
        private readonly DelegateCommand<object> _work;
        private readonly DelegateCommand<object> _command;
        private bool _isBusy;
        private bool _canExecute = true;

        public BackgroundCommandVM(DelegateCommand<object> work)
        {
            _work = work;
            _command = new DelegateCommand<object>(Run, _ => _canExecute && !_isBusy);
        }

        public ICommand Command
        {
            get { return _command; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
                _command.RaiseCanExecuteChanged();
            }
        }

        public bool CanExecute
        {
            get { return _canExecute; }
            set
            {
                _canExecute = value;
                OnPropertyChanged("CanExecute");
                _command.RaiseCanExecuteChanged();
            }
        }

        private void Run(object parameter)
        {
            IsBusy = true;
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => _work.Execute(parameter);
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    global::Utils.Logger.WriteException(e.Error);
                }
                IsBusy = false;
            };
            worker.RunWorkerAsync();
        }
    }
}
