/*
 * Turns a remote-action request into service calls that create backup, two-way synchronization or
 * copy tasks. Both DoAction overloads resolve IServiceFacade from ModelContainer. In their backup
 * and synchronization branches they open a file-system handle for info.ResultSelectedPath and pass
 * it, with parameters built from info, to TaskManagementFacade, disposing the handle afterwards.
 * The second overload first turns root strings into local paths through ConvertToLocalPaths, then
 * branches on info.RemoteAction, and afterwards starts synchronization for each root that the
 * synchronization database knows.
 */
using System;
using System.Collections.Generic;
using ServiceClientCommon;
using IBardClient.WPF_Model;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.RemoteCommunication;
using selriFen.Helpers;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Items.Tree;
using selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs;
using selriFen.WPF_Model;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.MODEL.Standard
{
    public class RemoteActionsService : ServiceBase
    {
        /// <summary>
        /// Only the Backup action does anything here; any other action value returns without
        /// calling the services.
        /// </summary>
        public void DoAction(IRemoteActionInfo info, IBardLocalPath sourceLocation)
        {
            var serviceFacade = ModelContainer.Resolve<IServiceFacade>();

            // The cast runs before the action check, so info must be an SmbBackupWizardObject
            // whatever its RemoteAction is, or an InvalidCastException is thrown.
            var data = (SmbBackupWizardObject)info;        

            if (info.RemoteAction == RemoteContentAction.Backup)
            {
                using (var handle = serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(IBardVisualRemotePath.Wrap(info.ResultSelectedPath)))
                {
                    // The encryption, compression, VSS, schedule and filter settings come from
                    // info, while the credentials come from the cast wizard object.
                    var v2 = new NewNetworkLocationBackupParams(
                        info.EncryptionType, 
                        info.CompressPackages, 
                        info.ForceVSS, 
                        info.SelectedScheduleId, 
                        info.SelectedFilterId, 
                        true,
                        data.UseCredentials,
                        data.UserName,
                        data.Password);

                    serviceFacade.TaskManagementFacade.AddNetworkLocationBackupTask(
                        handle,
                        sourceLocation, 
                        v2,
                        WpfGuiProvider.CurrentContext);
                }
            }      
        }

        public void DoAction(IRemoteActionInfo info, String[] roots, TreeContext treeContext, bool synchronizeContent)
        {
            var serviceFacade = ModelContainer.Resolve<IServiceFacade>();

            // Conversion happens before any branch, so roots that fail to wrap are reported once
            // and left out of every action below.
            var sources = ConvertToLocalPaths(roots);

            if (info.RemoteAction == RemoteContentAction.Backup)
            {
                using (var handle = serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(IBardVisualRemotePath.Wrap(info.ResultSelectedPath)))
                {
                    var v2 = new NewFilesBackupParams(info.EncryptionType, info.CompressPackages, info.ForceVSS, info.SelectedScheduleId, info.SelectedFilterId, true);

                    serviceFacade.TaskManagementFacade.AddFilesBackupTasks(
                        handle,
                        v2,
                        WpfGuiProvider.CurrentContext, sources);

                    //mark roots
                    foreach (var root in sources)
                    {
                        // Roots without a node in the synchronization database are skipped, so
                        // they get no schedule, filter or immediate synchronization.
                        var rootNode = serviceFacade.SynchronizationDatabase.GetRootNode(root);
                        if (rootNode != null)
                        {
                            //set profiles
                            serviceFacade.SynchronizationDatabase.SetSchedule(rootNode, info.SelectedScheduleId);
                            serviceFacade.SynchronizationDatabase.SetFilter(rootNode, info.SelectedFilterId);

                            serviceFacade.UserActionsFacade.SynchronizeNow(root, WpfGuiProvider.CurrentContext);
                        }
                    }
                }
                return;
            }

            if (info.RemoteAction == RemoteContentAction.TwoWaySynchronization)
            {
                // The try/finally disposes the handle like the using blocks elsewhere, and also
                // checks it for null first.
                var handle = serviceFacade.UserQueriesFacade.ObtainFileSystemHandle(IBardVisualRemotePath.Wrap(info.ResultSelectedPath));
                try
                {
                    // Unlike the backup branch, the schedule argument is null here, and only the
                    // filter is taken from info.
                    var v2 = new NewFilesBackupParams(info.EncryptionType, info.CompressPackages, info.ForceVSS, null, info.SelectedFilterId, true);
                    serviceFacade.TaskManagementFacade.AddFilesTwoWaySynchronizationTasks(
                        handle, v2, WpfGuiProvider.CurrentContext, synchronizeContent, sources);

                    //mark roots
                    foreach (var root in sources)
                    {
                        // Only roots that have a node in the synchronization database are
                        // synchronized at once, and no schedule or filter is set on them here.
                        var rootNode = serviceFacade.SynchronizationDatabase.GetRootNode(root);
                        if (rootNode != null)
                        {
                            serviceFacade.UserActionsFacade.SynchronizeNow(root, WpfGuiProvider.CurrentContext);
                        }
                    }
                }
                finally
                {
                    if (handle != null)
                    {
                        handle.Dispose();
                    }
                }
                return;                
            }
            
            if (info.RemoteAction == RemoteContentAction.CopyToIBard)
            {
                // With no valid sources, nothing is copied and the tree is left as it is.
                if (sources.Length == 0) 
                    return;

                // The copy uses AddItemEffect.Copy. Its RemoteFileDescription takes encryption and
                // compression from info, with false as its third argument.
                serviceFacade.UserActionsFacade.CopyToIBard(IBardVisualRemotePath.Wrap(info.ResultSelectedPath), sources, AddItemEffect.Copy,
                    new RemoteFileDescription(info.EncryptionType, info.CompressPackages, false), info.ForceVSS, WpfGuiProvider.CurrentContext, null);

                //clear tree
                if (treeContext != null)
                    treeContext.TreeModel.RemoveAllRoots(WPF_Model.TreeModel.NodeColor.Green);
                return;
            }

            // Reached for any RemoteAction other than the three handled above.
            throw new ArgumentException("Unknown action");
        }

        /// <summary>
        /// Each root that fails to wrap is logged and shown in its own error box, and the loop goes
        /// on. For example, roots {"a", "b"} where only "b" throws give a one-element array.
        /// </summary>
        private static IBardLocalPath[] ConvertToLocalPaths(string[] roots)
        {
            var list = new List<IBardLocalPath>();
            foreach (var root in roots)
            {
                try
                {
                    list.Add(IBardLocalPath.Wrap(root));
                }
                catch (Exception ex)
                {
                    Utils.Logger.WriteException(ex);
                    MessageBoxHelper.ShowError(ex);
                }
            }
            return list.ToArray();
        }
    }
}
