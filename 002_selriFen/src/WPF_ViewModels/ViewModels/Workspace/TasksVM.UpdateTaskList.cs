using System.Collections.Generic;
using System.Linq;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using selriFen.VIEW_MODEL.Workspace.Items;
using selriFen.WPF_Model.ObjectLists;
using selriFen.WPF_ViewModels.ViewModels.TaskList;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    internal partial class TasksVM
    {
        /// <summary>
        /// Reloads the list from the service: files backup roots, two-way synchronization roots and
        /// one group per SQL Server with its database tasks.
        /// </summary>
        public void UpdateTaskList()
        {
            var list = new TaskBaseVMsList();
            foreach (var root in _tasksService.FilesBackupTasks)
            {
                list.Add(new TaskFileVM(root));
            }
            foreach (var root in _tasksService.TwoWaySynchronizationTasks)
            {
                list.Add(new TaskTwoWaySynchronizationVM(root));
            }
            foreach (var server in _tasksService.DatabaseBackupTasks.GroupBy(t => t.Server.ToLowerInvariant()))
            {
                IDatabaseServerTask serverTask = _tasksService.GetServerTaskByServerName(server.First().Server);
                if (serverTask == null)
                {
                    continue;
                }
                var dbTasks = server.Select(t => new TaskDbVM(t, _schedulesService.DatabasesScheduleDatas, this, _serviceFacade.Credentials.Login)).ToList();
                list.Add(new TaskSQLServerVM(serverTask, _filtersService, _schedulesService, dbTasks,
                                             _schedulesService.SQLServersScheduleDatas, this, _serviceFacade.CredentialsStore));
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ItemIndex = i;
            }
            Items = list;
        }
    }
}
