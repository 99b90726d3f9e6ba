/*
 * Edit dialog model for one filter profile. It is given a FilterVM or a FilterData, keeps a
 * reference to the FilterVM, and binds its properties to the object returned by Clone() rather
 * than to the FilterVM's own data. SaveChangesCommand sends that object to FiltersService when the
 * profile already exists, raises Saved, and then UpdateFilter copies the name back and hands the
 * edited object to the FilterVM. A constraint failure during that sequence shows an error and
 * stops before UpdateFilter, so the FilterVM keeps its previous data.
 */
using System;
using System.Windows.Input;
using IBardClient.WPF_Model.Objects;
using JalraNia.DataElements;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    public class FilterForEditVM : WindowViewModel
    {
        #region Fields

        private ICommand _saveChangesCommand;
        private EventHandler<EventArgs> _saved;
        private FilterVM _filterVm;
        private FilterData _filterData;

        #endregion

        #region Constructors

        public FilterForEditVM() { }

        public FilterForEditVM(FilterVM filterVm)
            : this()
        {
            FilterVM = filterVm;
        }

        #endregion

        #region Commands

        public ICommand SaveChangesCommand
        {
            get
            {
                // LazyInit creates the command on first read and reuses it afterwards; the command
                // parameter is ignored.
                return LazyInit(ref _saveChangesCommand,
                                () =>
                                    {
                                        return new RelayCommand(param =>
                                                                    {
                                                                        try
                                                                        {
                                                                            // New profiles are not sent to FiltersService here.
                                                                            // For them the save rests on the Saved subscribers,
                                                                            // such as the callback wired up in
                                                                            // FilterVM.ForEditVersion.
                                                                            if (!IsNew)
                                                                            {
                                                                                FiltersService filtersService =
                                                                                    ModelContainer.
                                                                                        Resolve
                                                                                        <FiltersService>();
                                                                                filtersService.SaveChanges(
                                                                                    FilterData);
                                                                            }
                                                                            // Saved is raised before UpdateFilter, so
                                                                            // subscribers receive FilterData while the FilterVM
                                                                            // still holds its previous data object.
                                                                            OnSaved();
                                                                            UpdateFilter();
                                                                        }
                                                                        catch (
                                                                            ConstraintsNotSatisfiedException exc)
                                                                        {
                                                                            // Only ConstraintsNotSatisfiedException is caught,
                                                                            // and it skips the remaining steps. When SaveChanges
                                                                            // rejects the data, neither Saved nor UpdateFilter
                                                                            // runs.
                                                                            MessageBoxHelper.ShowError(exc);
                                                                        }
                                                                    });
                                    });
            }
        }

        public event EventHandler<EventArgs> Saved
        {
            add { _saved += value; }
            remove { _saved -= value; }
        }

        protected void OnSaved()
        {
            // The handler is copied into a local before the null check, so a handler removed
            // between the check and the call cannot leave a null delegate to invoke.
            EventHandler<EventArgs> handler = _saved;

            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #region Properties

        public bool IsNew
        {
            get { return FilterData.IsNew; }
        }

        protected bool IsDefaultProfile
        {
            get { return FilterData.IsDefaultProfile; }
        }

        /// <summary>
        /// Setting a name always marks the profile as named; no change notification is raised from
        /// here.
        /// </summary>
        public string UserFriendlyName
        {
            get { return FilterData.UserFriendlyName; }
            set
            {
                FilterData.IsNamedProfile = true;
                FilterData.Name = value;
            }
        }

        private void UpdateFilter()
        {
            // The default profile keeps its name. For any other profile the new name is first
            // written through FilterVM.Name, which updates the FilterVM's current data and raises
            // its UserFriendlyName change; only then is the edited object swapped in.
            if (!IsDefaultProfile)
            {
                _filterVm.IsNamedProfile = true;
                _filterVm.Name = _filterData.Name;
            }
            // From here on the FilterVM and this editor refer to the same FilterData object, so
            // later edits made in this editor reach the list item directly.
            _filterVm._filterData = _filterData;
        }

        public bool SystemFilesDeny
        {
            get { return FilterData.SystemFilesDeny; }
            set { FilterData.SystemFilesDeny = value; }
        }

        public bool HiddenFilesDeny
        {
            get { return FilterData.HiddenFilesDeny; }
            set { FilterData.HiddenFilesDeny = value; }
        }

        public bool IETempBackupDeny
        {
            get { return FilterData.IETempBackupDeny; }
            set { FilterData.IETempBackupDeny = value; }
        }

        public string Pattern
        {
            get { return FilterData.ExtensionFilter; }
            set { FilterData.ExtensionFilter = value; }
        }

        public string SQLServerPattern
        {
            get { return FilterData.SQLServerExtensionFilter; }
            set { FilterData.SQLServerExtensionFilter = value; }
        }

        /// <summary>
        /// Unlike the other filter options, the two filter type setters raise PropertyChanged, so
        /// bindings that depend on the type are refreshed.
        /// </summary>
        public FilterType FilterType
        {
            get { return FilterData.FilterType; }
            set
            {
                FilterData.FilterType = value;
                OnPropertyChanged("FilterType");
            }
        }

        public FilterType SQLServerFilterType
        {
            get { return FilterData.SQLServerFilterType; }
            set
            {
                FilterData.SQLServerFilterType = value;
                OnPropertyChanged("SQLServerFilterType");
            }
        }

        public FilterData FilterData
        {
            get { return _filterData; }
            set
            {
                // Without a FilterVM, a bare one is created to hold the passed object itself,
                // while the editor keeps the result of Clone() for editing.
                if (_filterVm == null)
                {
                    _filterVm = new FilterVM();
                }
                _filterVm._filterData = value;
                _filterData = (FilterData) value.Clone();
            }
        }

        public FilterVM FilterVM
        {
            get { return _filterVm; }
            set
            {
                // The editor's working object is taken from Clone() of the FilterVM's data at the
                // moment of assignment.
                _filterVm = value;
                _filterData = (FilterData) _filterVm._filterData.Clone();
            }
        }

        #endregion
    }
}
