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
    public class BaseViewModel : INotifyPropertyChanged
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
        public static BaseViewModel InstantiateAndBuildVMByType(Type type)
        {
            if (type == null)
            {
                return null;
            }
            return (BaseViewModel)VMContainer.Instance.Resolve(type, null);
        }
    }
}
