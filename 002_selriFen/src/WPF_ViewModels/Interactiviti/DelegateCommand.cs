using System;
using System.Windows.Input;

namespace WpfUtil.Interactiviti
{
    /// <summary>
    /// A command over a delegate with a typed parameter. It can run while CanExecuteProp is set
    /// and its optional check agrees; the owner raises CanExecuteChanged itself
    /// (RaiseCanExecuteChanged, or by setting CanExecuteProp).
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private bool _canExecuteProp = true;

        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecuteProp
        {
            get { return _canExecuteProp; }
            set
            {
                _canExecuteProp = value;
                RaiseCanExecuteChanged();
            }
        }

        public bool CanExecute(T parameter)
        {
            return _canExecuteProp && (_canExecute == null || _canExecute(parameter));
        }

        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }
    }
}

namespace WpfUtil.Interactiviti
{
    /// <summary>
    /// A command over a delegate that takes no parameter.
    /// </summary>
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(System.Action execute)
            : base(_ => execute())
        {
        }
    }
}
