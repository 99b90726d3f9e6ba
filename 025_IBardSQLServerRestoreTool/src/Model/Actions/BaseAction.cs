using System;
using System.ComponentModel;
using IBardSQLServerRestoreTool.Exceptions;

namespace IBardSQLServerRestoreTool.Model.Actions
{
    /// <summary>
    /// One step of the restoration chain. DoAction runs the step; when it succeeds the action is
    /// Done and Completed is raised, which makes RestoreService start the next one. A failure is
    /// kept in CollectedException and shown; Completed is not raised, so the chain stops there.
    /// </summary>
    abstract class BaseAction : INotifyPropertyChanged
    {
        bool _done;
        bool _inProgress;
        int _progress;
        Exception _collectedException;

        protected BaseAction(string description)
        {
            Description = description;
        }

        public event EventHandler Completed;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Description { get; private set; }

        public bool Done
        {
            get { return _done; }
            private set { _done = value; OnPropertyChanged("Done"); }
        }

        public bool InProgress
        {
            get { return _inProgress; }
            private set { _inProgress = value; OnPropertyChanged("InProgress"); }
        }

        /// <summary>Percent of the step done.</summary>
        public int Progress
        {
            get { return _progress; }
            protected set { _progress = value; OnPropertyChanged("Progress"); }
        }

        public Exception CollectedException
        {
            get { return _collectedException; }
            private set { _collectedException = value; OnPropertyChanged("CollectedException"); }
        }

        public void DoAction()
        {
            CollectedException = null;
            InProgress = true;
            try
            {
                Execute();
                Progress = 100;
                Done = true;
            }
            catch (Exception e)
            {
                CollectedException = ExceptionTranslator.Translate(e);
                MessageBoxHelper.ShowError(CollectedException);
            }
            finally
            {
                InProgress = false;
            }
            if (Done)
            {
                OnCompleted();
            }
        }

        protected abstract void Execute();

        void OnCompleted()
        {
            var handler = Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
