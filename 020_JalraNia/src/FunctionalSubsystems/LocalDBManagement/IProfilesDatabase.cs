/*
 * Stores filters and links filters and schedules to synchronization roots; schedule listing and
 * removal are marked Obsolete. GetFilter returns the IFileFilter that applies to a synchronization
 * root or to a database server task.
 */
using System;
using CymeVel.SQLServerDatabaseBackup.BackupConfiguration;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.DatabaseBackup;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface IProfilesDatabase : IDisposable
    {
        [Obsolete("Tylko do migracji")]
        void RemoveSchedule(BaseScheduleData scheduleToDelete);

        void DeleteFilter(FilterData filterToDelete);
        /// <summary>
        /// Two overloads create a filter, one with a name and one without.
        /// </summary>
        FilterData CreateNewFilter(string name);
        [Obsolete("Tylko do migracji")]
        ProfiledItemsCollection<BaseScheduleData> GetAllSchedules();
        ProfiledItemsCollection<FilterData> GetAllFilters();

        void UpdateFilter(FilterData _filterToSave);

        void SetSchedule(ISynchronizationRoot item, long p);

        void SetFilter(ISynchronizationRoot item, long p);

        FilterData CreateNewFilter();

        IFileFilter GetFilter(ISynchronizationRoot rootNode);

        IFileFilter GetFilter(IDatabaseServerTask rootNode);
    }
}
