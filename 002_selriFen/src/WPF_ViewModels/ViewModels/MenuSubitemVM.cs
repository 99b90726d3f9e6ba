/*
 * Defines a menu subitem view model and the command that opens a workspace for it.
 * SelectViewCommand turns view model type names into Types. On Execute it captures the caller's
 * dispatcher and runs SetView on a new thread. SetView marks the subitem not opened and builds
 * both view models by type. If there is a pre-open model, it opens that model and keeps the
 * subitem disabled until its AllDataLoaded fires. It then hands the workspace model to
 * MainWindowVM.ActiveWorkspace through the dispatcher. MenuSubitemVM holds the names, flags and
 * tooltips that bindings read.
 */
#region

using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JalraNia.HighLevelLogic.Exceptions;
using ThemesCommon.ViewModels.Menu;
using selriFen.VIEW_MODEL;
using Utils;

#endregion

namespace selriFen.WPF_ViewModels.ViewModels
{
    internal class SelectViewCommand : ICommand
    {
        /// <summary>
        /// Type of the view model that is built and made the active workspace; when openWorkspace
        /// is true it must derive from BaseViewModel.
        /// </summary>
        private readonly Type _modelViewType;
        /// <summary>
        /// Optional type opened before the workspace; it stays null when no pre-open type is given,
        /// and SetView then skips the pre-open step.
        /// </summary>
        private readonly Type _preOpenType;
        private readonly MainWindowVM _mainVM;
        private readonly MenuSubitemVM _subItem;

        /// <summary>
        /// The static GetType calls run before the chained constructor, so a name that cannot be
        /// resolved throws before the subitem is stored.
        /// </summary>
        public SelectViewCommand(MainWindowVM mainVM, MenuSubitemVM subItem, string viewModelType, string preOpenModelType,
                                 bool openWorkspace) :
            this(mainVM, GetType(viewModelType), GetType(preOpenModelType), openWorkspace)
        {
            _subItem = subItem;
        }

        /// <summary>
        /// A null name returns null, so a missing pre-open model is allowed; any other name that
        /// Type.GetType cannot resolve throws InvalidOperationException with that name.
        /// </summary>
        private static Type GetType(string viewModelType)
        {
            if (viewModelType == null) return null;

            Type t = Type.GetType(viewModelType);
            if (t == null)
            {
                throw new InvalidOperationException("Could not get type: " + viewModelType);    
            }
            
            return t;
        }

        public SelectViewCommand(MainWindowVM mainVM, Type modelViewType, Type preOpenViewType, bool openWorkspace)
        {
            // The subclass check runs only when openWorkspace is true; when it is false, any type
            // is accepted here.
            if (openWorkspace && !modelViewType.IsSubclassOf(typeof (BaseViewModel)))
            {
                throw new Exception("Must be subclass of BaseViewModel");
            }

            if (preOpenViewType != null)
            {
                _preOpenType = preOpenViewType;
            }

            _modelViewType = modelViewType;

            _mainVM = mainVM;
        }

        private void SetView(Dispatcher dispatcher)
        {
            // Cleared first so bindings see the item as not opened while the models are built; it
            // is set back to true when the workspace is assigned or when the pre-open model
            // reports all data loaded.
            _subItem.IsOpened = false;

            BaseViewModel workspaceModel = BaseViewModel.InstantiateAndBuildVMByType(_modelViewType);

            BaseViewModel preOpenModel = BaseViewModel.InstantiateAndBuildVMByType(_preOpenType);

            if (preOpenModel != null)
            {
                // The handler is attached before Open, so a load that completes during Open still
                // re-enables the item and marks it opened.
                _subItem.IsEnabled = false;
                preOpenModel.AllDataLoaded += (sender, args) =>
                {
                    _subItem.IsOpened = true;
                    _subItem.IsEnabled = true;
                };
                preOpenModel.Open();
            }

            if (workspaceModel != null)
            {
                // This code runs on the worker thread, so ActiveWorkspace is assigned on the
                // dispatcher captured in Execute; Invoke waits for the assignment, so IsOpened
                // becomes true only after it.
                dispatcher.Invoke(new Action(() => _mainVM.ActiveWorkspace = workspaceModel));
                _subItem.IsOpened = true;
            }
        }

        #region Implementation of ICommand

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // Captured on the calling thread before the worker starts;
            // Dispatcher.CurrentDispatcher read inside the new thread would give a dispatcher for
            // that thread instead.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            new Thread(() =>
                {
                    try
                    {
                        SetView(dispatcher);
                    }
                    catch (Exception ex)
                    {
                        // Failures in SetView, including type construction, are logged here
                        // instead of escaping, since an unhandled exception on this thread would
                        // end the process.
                        Logger.WriteException(ex);
                    }
                }).Start();
        }

        #endregion
    }


    public class MenuSubitemVM : MenuItemBase, IMenuSubitemVM
    {
        public MenuSubitemVM()
        {
            // IsOpened and OpenWorkspace also start as true through their field initializers.
            IsVisible = true;
        }

        public static DependencyProperty ToolTipProperty = DependencyProperty.Register("ToolTip", typeof(string),
                typeof(MenuSubitemVM), new FrameworkPropertyMetadata(
                        null,
                        OnToolTipChanged));

        public static DependencyProperty ToolTipOnDisabledProperty = DependencyProperty.Register("ToolTipOnDisabled",
                                                                                                 typeof(string),
                                                                                                 typeof(MenuSubitemVM),
                                                                                                 new FrameworkPropertyMetadata(
                                                                                                     null,
                                                                                                     OnToolTipOnDisabledChanged));


        #region Public properties

        private string _viewModelName;
        private string _preViewModelName;

        public string ViewModelName
        {
            get { return _viewModelName; }
            set { _viewModelName = value; }
        }

        public string PreOpenModelName
        {
            get { return _preViewModelName; }
            set { _preViewModelName = value; }
        }

        private bool _isVisible;

        private bool _openWorkspace = true;
        private bool isOpened = true;

        /// <summary>
        /// Raises IsOpened on every set, even when the value does not change; SelectViewCommand
        /// writes it from its worker thread.
        /// </summary>
        public bool IsOpened
        {
            get { return isOpened; }

            set {
                isOpened = value;
                OnPropertyChanged("IsOpened");
            }
        }

        public bool OpenWorkspace
        {
            get { return _openWorkspace; }
            set { _openWorkspace = value; }
        }

        #endregion

        #region Implementation of ISubitemVM

        public ICommand Command { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }

            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        private static void OnToolTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public string ToolTip
        {
            get { return (string) GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        private static void OnToolTipOnDisabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public string ToolTipOnDisabled
        {
            get { return (string) GetValue(ToolTipOnDisabledProperty); }
            set { SetValue(ToolTipOnDisabledProperty, value); }
        }

        #endregion
    }
}
