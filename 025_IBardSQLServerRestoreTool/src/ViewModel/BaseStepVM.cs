using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// One page of the restore window. NextStep is the page the Next button leads to (none by
    /// default); PreviousStep, set by the window when it moves on, is where Back returns.
    /// </summary>
    abstract class BaseStepVM : INotifyPropertyChanged
    {
        BaseStepVM _previousStep;

        public event PropertyChangedEventHandler PropertyChanged;

        public BaseStepVM PreviousStep
        {
            get { return _previousStep; }
            set { Set(() => this.PreviousStep, ref _previousStep, value); }
        }

        public virtual BaseStepVM NextStep
        {
            get { return null; }
        }

        /// <summary>Stores the value and raises PropertyChanged with the name of the property given.</summary>
        protected void Set<T>(Expression<Func<T>> property, ref T field, T value)
        {
            field = value;
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
