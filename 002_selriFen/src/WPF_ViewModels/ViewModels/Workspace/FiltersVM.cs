/*
 * Loads, lists, adds, edits and removes filters on a tab, with FiltersService as the store. OnOpen
 * opens the service and fills _filtersList by wrapping each FilterData in a FilterVM. Adding
 * creates one pending _newFilter, puts it in the list, and selects and expands it. Selecting any
 * other filter takes the pending one out of the list again. The expanded filter gets
 * ForEditVersion_Saved as its save delegate, so saving a new item passes its data to the service
 * through SaveNewAddedItem. Inject must run before OnOpen, and OnOpen before the commands, since
 * they rely on _filtersService and _filtersList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using IBardClient.WPF_Model.Objects;
using selriFen.WPF_Model.Objects;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using Unity;
using JalraNia.DataElements;
using System.Windows.Controls;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class FiltersVM : TabViewModel
    {
        private ICommand _addFilterCommand;
        private ICommand _removeFilterCommand;
        private ICommand _editFilterCommand;
        
        /// <summary>
        /// At most one unsaved filter is held here. It is built by AddFilterCommand and set back to
        /// null only after SaveNewAddedItem, so a later add reuses the same instance.
        /// </summary>
        private FilterVM _newFilter;
        
        private FilterVM _selectedFilter;
        private FilterVM _expandedFilter;

        private FiltersService _filtersService;
        
        internal FilterVMsList _filtersList;
        private int _selectedFilterIndex;

        /// <summary>
        /// Expects _newFilter to be set, since it is called only when the expanded item is new. The
        /// ProfileId returned by the service is copied onto the pending filter's data before the
        /// field is cleared.
        /// </summary>
        public void SaveNewAddedItem(FilterData filterData)
        {
            SelectedFilter._filterData = filterData;
            FilterData filter = _filtersService.Add(filterData);
            _newFilter._filterData.ProfileId = filter.ProfileId;
            _newFilter = null;
        }

        protected override void OnOpen()
        {
            _filtersService.Open();
            // The list is created here, so the commands and the SelectedFilter setter depend on
            // OnOpen having run.
            _filtersList = new FilterVMsList();
            _filtersList.Populate(_filtersService.FilterDatas, (item) => new FilterVM(item));
        }
        public FilterVMsList FiltersList
        {
            get { return _filtersList; }
        }
        public FilterVM SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                _selectedFilter = value; 

                // Choosing a filter other than the pending one drops the pending one from the
                // list, collapsing it first if it is expanded. Setting null keeps it listed.
                if (_selectedFilter != null &&
                    _selectedFilter != _newFilter &&
                    _filtersList.Contains(_newFilter))
                {
                    if (ExpandedFilter == _newFilter)
                    {
                        ExpandedFilter = null;
                    }

                    _filtersList.RemoveInternal(_newFilter);
                }

                // SelectedFilterForEditVersion is derived from SelectedFilter, so both
                // notifications are raised.
                OnPropertyChanged("SelectedFilter");
                OnPropertyChanged("SelectedFilterForEditVersion");
            }
        }
        public FilterVM ExpandedFilter
        {
            get { return _expandedFilter; }
            set
            {
                // The delegate is detached from the previous filter before the new one gets it, so
                // only the filter that is currently expanded sends saves to ForEditVersion_Saved.
                if (_expandedFilter != null)
                {
                    _expandedFilter.SaveActionDelegate = null; 
                }

                _expandedFilter = value;

                if (_expandedFilter != null)
                {
                    _expandedFilter.SaveActionDelegate = ForEditVersion_Saved;
                }
                OnPropertyChanged("ExpandedFilter");
            }
        }

        public bool ConfirmRemove()
        {
            return true;
        }

        [InjectionMethod]
        public void Inject( FiltersService filtersService)
        {
            _filtersService = filtersService;
        }

        public ICommand AddFilterCommand
        {
            get
            {
                // On the first click, a FilterVM is built from CreateNewFileFilterData and added.
                // On a second click while it is still listed, it is only reselected. If another
                // selection removed it, the same instance is added back.
                return LazyInit(ref _addFilterCommand,
                                () => new RelayCommand((param) =>
                                {
                                    if (_newFilter == null)
                                    {
                                        _newFilter = new FilterVM(_filtersService.CreateNewFileFilterData());
                                    }

                                    if (!_filtersList.Contains(_newFilter))
                                    {
                                        _filtersList.AddInternal(_newFilter);
                                    }

                                    SelectedFilter = _newFilter;
                                    ExpandedFilter = _newFilter;
                                }));
            }
        }

        public void ForEditVersion_Saved(object sender, FilterData e)
        {
            // Only new items go through the service here. In every case the selected filter is
            // expanded again, which also moves the save delegate onto it.
            if (_expandedFilter.ForEditVersion.IsNew)
            {
                SaveNewAddedItem(e); OnPropertyChanged("SelectedFilter");
            }
            ExpandedFilter = SelectedFilter;
        }

        public ICommand RemoveFilterCommand
        {
            get
            {
                return LazyInit(ref _removeFilterCommand,
                                () => new RelayCommand((param) =>
                                {
                                    // The default profile cannot be removed. The service entry is
                                    // removed before the list item.
                                    if (SelectedFilter != null &&
                                       (!SelectedFilter.IsDefaultProfile) &&
                                       ConfirmRemove())
                                    {
                                        _filtersService.Remove(SelectedFilter._filterData);

                                        _filtersList.RemoveInternal(SelectedFilter);
                                    }
                                }));
            }
        }

        public ICommand EditFilterCommand
        {
            get
            {
                return LazyInit(ref _editFilterCommand,
                                () => new RelayCommand((param) =>
                                {

                                    // param must be a boxed int index into FiltersList. Example:
                                    // if index 2 is already expanded, it collapses to null;
                                    // otherwise it becomes the expanded filter.
                                    int index = (int)param;
                                    SelectedFilter = FiltersList[index];
                                    if (ExpandedFilter != SelectedFilter)
                                    {
                                        ExpandedFilter = SelectedFilter;
                                    }
                                    else
                                    {
                                        ExpandedFilter = null;                                        
                                    }
                                }));
            }
        }

        public FilterForEditVM SelectedFilterForEditVersion
        {
            get
            {
                return SelectedFilter == null ? null : SelectedFilter.ForEditVersion;
            }
            set
            {
                // The property is read-only for binding, and any write throws.
                throw new InvalidOperationException();
            }
        }

        public int SelectedFilterIndex
        {
            get { return _selectedFilterIndex; }
            // The setter only stores the value. It raises no notification and does not change
            // SelectedFilter.
            set { _selectedFilterIndex = value; }
        }
    }
}
