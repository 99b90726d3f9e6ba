using System;
using System.ComponentModel;
using System.Reflection;
using selriFen.Infrastructure;
using Unity;
using WpfUtil.LongBindingCache;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// Base of the client's view models: change notification, the open/close life cycle
    /// (OnFirstOpen once, then OnOpen on every open; OnClose), the registration hook run when the
    /// view model is registered in the container, and the values that take long to load
    /// (LongBindingSet). AllDataLoaded is raised when an open leaves nothing loading, or later when
    /// the last long value has arrived.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        private readonly LongBindingSet _longBindingSet;
        private bool _firstOpenDone;
        private bool _isVisible;
        private bool _isOpen;

        public BaseViewModel()
        {
            _longBindingSet = new LongBindingSet(OnPropertyChanged);
            _longBindingSet.AllDataLoaded += (sender, args) => OnAllDataLoaded();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<EventArgs> AllDataLoaded;

        protected LongBindingSet LongBindingSet
        {
            get { return _longBindingSet; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool IsOpen
        {
            get { return _isOpen; }
        }

        public virtual void Open()
        {
            if (!_firstOpenDone)
            {
                _firstOpenDone = true;
                OnFirstOpen();
            }
            OnOpen();
            _isOpen = true;
            if (_longBindingSet.IsAllLoaded)
            {
                OnAllDataLoaded();
            }
        }

        public virtual void Close()
        {
            OnClose();
            _isOpen = false;
        }

        protected virtual void OnFirstOpen()
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void OnRegister()
        {
        }

        /// <summary>
        /// Run by VMContainer.RegisterViewModel when the view model is registered.
        /// </summary>
        public void RaiseRegister()
        {
            OnRegister();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnAllDataLoaded()
        {
            EventHandler<EventArgs> handler = AllDataLoaded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tells the views that every public property may have changed.
        /// </summary>
        public void RaisePropertyChangeForEach()
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                OnPropertyChanged(property.Name);
            }
        }

        protected T LazyInit<T>(ref T field, Func<T> create) where T : class
        {
            if (field == null)
            {
                field = create();
            }
            return field;
        }

        /// <summary>
        /// The view model of the type, as the container gives it (the registered one, or a new one
        /// built up with its injections); null for a null type.
        /// </summary>
        private readonly ErrorCollection _errorCollection = new ErrorCollection();
        private bool _errorVisibility;

        public event EventHandler<EventArgs> Validated;

        /// <summary>
        /// Errors recorded by the validation indexer of the derived view model.
        /// </summary>
        public ErrorCollection ErrorCollection
        {
            get { return _errorCollection; }
        }

        /// <summary>
        /// Whether the view shows validation messages.
        /// </summary>
        public bool ErrorVisibility
        {
            get { return _errorVisibility; }
            set
            {
                _errorVisibility = value;
                OnPropertyChanged("ErrorVisibility");
            }
        }

        private readonly System.Collections.Generic.Dictionary<string, Func<string>> _validationRules = new System.Collections.Generic.Dictionary<string, Func<string>>();
        private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _validationGroups = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
        private bool _validationInitialized;

        /// <summary>
        /// Where a view model adds its validation rules; run once, before the first check.
        /// </summary>
        protected virtual void InitValidation()
        {
        }

        /// <summary>
        /// A named check that returns an error message, or null when the value is valid.
        /// </summary>
        protected void AddValidationRule(string name, Func<string> rule)
        {
            _validationRules[name] = rule;
        }

        /// <summary>
        /// A rule in a named group, so that the group can be checked alone (Validate(group)).
        /// </summary>
        protected void AddValidationRule(string group, string name, Func<string> rule)
        {
            AddValidationGroup(group);
            _validationGroups[group].Add(name);
            AddValidationRule(name, rule);
        }

        /// <summary>
        /// As above; the rule is told whether this is its first check.
        /// </summary>
        protected void AddValidationRule(string group, string name, Func<bool, string> rule)
        {
            bool first = true;
            AddValidationRule(group, name, () =>
            {
                bool wasFirst = first;
                first = false;
                return rule(wasFirst);
            });
        }

        protected void AddValidationGroup(string group)
        {
            if (!_validationGroups.ContainsKey(group))
            {
                _validationGroups[group] = new System.Collections.Generic.List<string>();
            }
        }

        /// <summary>
        /// Checks the rules of one group; true when none of them reports an error.
        /// </summary>
        public bool Validate(string group)
        {
            EnsureValidation();
            bool valid = true;
            System.Collections.Generic.List<string> names;
            if (_validationGroups.TryGetValue(group, out names))
            {
                foreach (string name in names)
                {
                    if (!string.IsNullOrEmpty(this[name]))
                    {
                        valid = false;
                    }
                }
            }
            return valid;
        }

        private void EnsureValidation()
        {
            if (!_validationInitialized)
            {
                _validationInitialized = true;
                InitValidation();
            }
        }

        /// <summary>
        /// Runs the property's rule and records or clears its error; null when it has none.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                EnsureValidation();
                Func<string> rule;
                if (!_validationRules.TryGetValue(columnName, out rule))
                {
                    return null;
                }
                string message = rule();
                if (message != null)
                {
                    _errorCollection.AddError(columnName, message);
                }
                else
                {
                    _errorCollection.RemoveError(columnName);
                }
                return message;
            }
        }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Asks the validation indexer for every public property; true when no error is recorded.
        /// </summary>
        public virtual bool Validate()
        {
            EnsureValidation();
            foreach (string name in new System.Collections.Generic.List<string>(_validationRules.Keys))
            {
                string dummy = this[name];
            }
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.Name != "Error")
                {
                    string dummy = this[property.Name];
                }
            }
            return !_errorCollection.HasError;
        }

        protected void OnValidated(EventArgs e)
        {
            EventHandler<EventArgs> handler = Validated;
            if (handler != null)
            {
                handler(this, e ?? EventArgs.Empty);
            }
        }

        public static BaseViewModel InstantiateAndBuildVMByType(Type type)
        {
            if (type == null)
            {
                return null;
            }
            return (BaseViewModel)VMContainer.Instance.Resolve(type, null);
        }
    }

    /// <summary>
    /// Validation errors of a view model, by property name.
    /// </summary>
    public class ErrorCollection
    {
        private readonly System.Collections.Generic.Dictionary<string, string> _errors = new System.Collections.Generic.Dictionary<string, string>();

        public bool HasError
        {
            get { return _errors.Count > 0; }
        }

        public string this[string propertyName]
        {
            get
            {
                string message;
                return _errors.TryGetValue(propertyName, out message) ? message : null;
            }
        }

        public void AddError(string propertyName, string message)
        {
            _errors[propertyName] = message;
        }

        public void RemoveError(string propertyName)
        {
            _errors.Remove(propertyName);
        }

        public bool ContainsError(string propertyName)
        {
            return _errors.ContainsKey(propertyName);
        }
    }
}
