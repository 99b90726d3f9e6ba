/*
 * Manages the user's named file filters. OnOpen loads every filter from the profiles database into
 * FilterDatas and wraps it in a private collection whose add, remove and set hooks write each
 * change through to that database. Add and SaveChanges first run the inherited name checks against
 * that collection, so OnOpen must have run before them. Removing a filter also moves any SQL
 * Server backup server task that used it as its update filter onto the database's default filter.
 */
using System.Collections.Generic;
using System.Linq;
using JalraNia.DataElements;
using selriFen.WPF_Model.ObjectLists;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using selriFen.WPF_Model.Objects;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using Unity;
using ServiceClientCommon;
using selriFen.Properties;

namespace selriFen.WPF_Model.Services
{
    public class FiltersService : ProfilesService
    {
        private ISynchronizationDatabase _synchronizationDatabase;
        private FiltersCollectionWithPersistence _colWithPersistence;

        protected FilterDatasList _filterDatas;
        private ISQLServerBackupFeature _sqlBackupFeature;

        protected IProfilesDatabase _profilesDatabase;
        #region Initialization
        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade)
        {
            // Both database fields come from the same facade property, one typed for profile
            // operations and one for synchronization operations.
            _profilesDatabase = serviceFacade.SynchronizationDatabase;
            _sqlBackupFeature = serviceFacade.SQLServerBackup;
            _synchronizationDatabase = serviceFacade.SynchronizationDatabase;
        }

        protected override void OnOpen()
        {
            _filterDatas = new FilterDatasList(_profilesDatabase.GetAllFilters());

            _colWithPersistence = new FiltersCollectionWithPersistence(_profilesDatabase, _filterDatas);
        }

        protected override void OnClose()
        {
            _filterDatas = null;
        }
        #endregion

        #region Filters Implementation
        public FilterData CreateNewFileFilterData()
        {
            // An id of 0 and a name copied from UserFriendlyName mark an unsaved filter. A real
            // ProfileId is assigned only when Add persists it.
            var newFilter = new FilterData(0, false);
            newFilter.Name = newFilter.UserFriendlyName;
            newFilter.IsNamedProfile = true;
            return newFilter;
        }
        #endregion

        #region Add filter to the list
        public FilterData Add(FilterData filterData)
        {
            ContraintsCheck(filterData);
            // Throws ConstraintsNotSatisfiedException before anything is stored if the name is
            // empty or already taken, so a rejected filter never reaches the database.
            return _colWithPersistence.Add_(filterData);
        }

        private void ContraintsCheck(FilterData filterData)
        {
            this.ConstraintsCheck(filterData, _colWithPersistence,
                Resources.FilterNameCannotBeNull, Resources.FilterNameAlreadyExists);
        }
        #endregion

        #region Remove Filter

        public void Remove(FilterData filterData)
        {
            // The filter is removed and deleted in the database before server tasks are repointed.
            // Each affected task gets the current default filter id and is saved back through the
            // backup configuration.
            _colWithPersistence.Remove(filterData);
            var serverTasksUsingFilter = _sqlBackupFeature.BackupConfiguration.GetAllServerTasks()
                .Where(st => st.UpdateFilterId == filterData.ProfileId); //get server tasks where update filter is the removed filter

            foreach (var st in serverTasksUsingFilter)
            {
                st.UpdateFilterId = _synchronizationDatabase.GetDefaultFilter().Id;
                _sqlBackupFeature.BackupConfiguration.UpdateServerBackupTask(st);
            } 
        }
        #endregion

        #region Save filter

        public void SaveChanges(FilterData filterData)
        {
            ContraintsCheck(filterData);
            // The check runs against a collection that already holds this filter, so keeping its
            // own name passes because the ids match.
            _colWithPersistence.SaveChanges(filterData);

        }
        #endregion

        #region FilterDatasListProperty
        public FilterDatasList FilterDatas
        {
            get { return _filterDatas; }
            set { _filterDatas = value; }
        }

        #endregion


        private class FiltersCollectionWithPersistence : CollectionWithPersistence<FilterData>
        {
            readonly protected IProfilesDatabase profilesDatabase;

            public FiltersCollectionWithPersistence(IProfilesDatabase profilesDatabase, List<FilterData> collection)
                : base(collection)
            {
                this.profilesDatabase = profilesDatabase;
            }
            #region Persistence implementation
            protected override void PersistenceOnAdd(FilterData item)
            {
                // The database creates the record from the name alone to issue a ProfileId. The
                // full item is then written with that id, so its other settings are stored too.
                var newFilter = profilesDatabase.CreateNewFilter(item.Name);
                item.ProfileId = newFilter.ProfileId;
                profilesDatabase.UpdateFilter(item);
            }
            protected override void PersistenceOnRemove(FilterData item)
            {
                profilesDatabase.DeleteFilter(item);
            }
            /// <summary>
            /// Replacing an item at an index only updates its database record; the index itself is
            /// not used.
            /// </summary>
            protected override void PersistenceOnSet(int index, FilterData item)
            {
                profilesDatabase.UpdateFilter(item);
            }
            #endregion
        }
    }
}
