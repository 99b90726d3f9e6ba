/*
 * Wraps one FilterData profile for display in a list. It exposes the profile's name, flags and
 * list position with change notifications, and counts the backup tasks that use the profile.
 * Editing goes through ForEditVersion, which hands out a separate FilterForEditVM; when that
 * editor raises Saved, the edited data is passed to whatever was assigned to SaveActionDelegate.
 * After a save the editor also writes the new name back here and replaces _filterData with its
 * edited object, which is why that field is internal.
 */
using System;
using System.Linq;
using JalraNia.DataElements;
using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items;
using WpfUtil.Collections.Items;

namespace IBardClient.WPF_Model.Objects
{
    public class FilterVM : BaseViewModel, IHasItemIndex
    {
        #region Nested types

        /// <summary>
        /// Signature for the save callback: the sender is this FilterVM and the second argument is
        /// the editor's FilterData as it stood when the user saved.
        /// </summary>
        public delegate void SaveEventActionDelegate(object sender, FilterData e);

        #endregion

        #region Fields

        public SaveEventActionDelegate SaveActionDelegate;
        private int _itemIndex;
        internal FilterData _filterData;

        #endregion

        #region Constructors

        public FilterVM() { }

        public FilterVM(FilterData filterData)
        {
            _filterData = filterData;
        }

        #endregion

        #region Properties

        public FilterForEditVM ForEditVersion
        {
            get
            {
                // A new editor is built on every read, so each one starts from the current data
                // and attaches its own Saved handler.
                var vm = new FilterForEditVM(this);
                vm.Saved += (a, b) =>
                                {
                                    SaveActionDelegate(this, vm.FilterData);
                                };
                return vm;
            }
            set
            {
            }
        }

        public string UserFriendlyItemIndex
        {
            // Turns the zero-based index into a one-based label, e.g. ItemIndex 0 gives "1.".
            get { return (ItemIndex + 1) + "."; }
        }

        public int ItemIndex
        {
            get { return _itemIndex; }
            set
            {
                _itemIndex = value;
                OnPropertyChanged("ItemIndex");
                OnPropertyChanged("UserFriendlyItemIndex");
            }
        }

        internal string Name
        {
            get { return _filterData.Name; }
            set
            {
                _filterData.Name = value;
                // Assigning any name also marks the profile as named. Only the UserFriendlyName
                // change is raised, not Name.
                _filterData.IsNamedProfile = true;
                OnPropertyChanged("UserFriendlyName");
            }
        }

        internal bool IsNamedProfile
        {
            get { return _filterData.IsNamedProfile; }
            set { _filterData.IsNamedProfile = value; }
        }

        public string UserFriendlyName
        {
            get { return _filterData.UserFriendlyName; }
        }

        public bool IsDefaultProfile
        {
            get { return _filterData.IsDefaultProfile; }
        }

        internal long ProfileId
        {
            get { return _filterData.ProfileId; }
        }

        public int BackupTasksCount
        {
            get
            {
                // Recounted on every read from the resolved BackupTasksService by matching each
                // task's FilterID against this profile's ProfileId. It gives 0 when none match,
                // and no change notification is raised for it here.
                var backupTasksService = ModelContainer.Resolve<BackupTasksService>();
                var tasks = backupTasksService.FilesSynchronizationTasks;
                var backupTaskIn = from task in tasks
                                   where task.FilterID == ProfileId
                                   select task;
                int backupTasksCount1 = backupTaskIn.Count();
                return backupTasksCount1;
            }
        }

        #endregion
    }
}
