/*
 * Adapts the remote destination step for synchronization. It switches the panel to two-way
 * synchronization, tracks whether a folder's content or the folder itself is synchronized, and
 * shows the resulting remote path. Tree selection decides the flag and whether the user may change
 * it. Leaving the step stores the flag before the base step copies the panel settings.
 */
using System;
using System.Linq;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_VIEW.Items.Tree;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using Language;
using selriFen.WPF_Model.Services;
using Hardcodet.Wpf.GenericTreeView;
using RalvoRix.Paths;

namespace selriFen.VIEW_MODEL.Wizards.FilesSynchronizationVM
{
  public class RemoteLocationSynchronizationVM : RemoteLocationVM
  {
    private string _synchronizationPath;
    private bool _isSynchronizeContent;
    private bool _isCheckBoxEnabled;

    public override string Title
    {
        get
        {
            return Resource.ChooseRemoteLocationSynchronization;
        }
    }
    public string SynchronizationPath
    {
      get { return _synchronizationPath; }
      set {
        _synchronizationPath = value;
        OnPropertyChanged("SynchronizationPath");
      }
    }
    public bool IsSynchronizeContent
    {
      get { return _isSynchronizeContent; }
      set
      {
        _isSynchronizeContent = value;
        // Each change of the flag rebuilds the shown path, because the appended folder name
        // depends on it.
        SynchronizationPath = GetRemotePath(Panel.SelectedPath);
        OnPropertyChanged("IsSynchronizeContent");
      }
    }

    public bool IsCheckBoxEnabled 
    {
      get { return _isCheckBoxEnabled; }
      set
      {
        _isCheckBoxEnabled = value;
        OnPropertyChanged("IsCheckBoxEnabled");
      }
    }

    public override NextStepEffect OnLeaveStep()
    {

      CommonObject.SynchronizeContent = IsSynchronizeContent;
      return base.OnLeaveStep();
    }

    protected override void OnFirstOpen()
    {
      base.OnFirstOpen();
      IsSynchronizationPanelVisible = true;
      // Replaces the Backup action that base.OnFirstOpen set on the panel.
      Panel.RemoteAction = RemoteContentAction.TwoWaySynchronization;
    }

    /// <summary>
    /// When content is not synchronized, the last element of the first root is appended as a
    /// subfolder: selecting /Backup with a root ending in Docs yields /Backup/Docs. With no roots,
    /// the path is returned unchanged.
    /// </summary>
    private string GetRemotePath(string path)
    {
      if (CommonObject.Roots != null)
      {
        var path2Sync = IBardLocalPath.Wrap(CommonObject.Roots.FirstOrDefault());
        if (!IsSynchronizeContent)
        {
          path += "/" + path2Sync.PathElements.LastOrDefault() ?? "";
        }       
      }
      return path;
    }

    public override void AfterSelectionChanged(object sender, RoutedTreeItemEventArgs<ITreeNode> e)
    {
      if (Panel != null)
      {
        // A two-way synchronization location forces content synchronization and locks the
        // checkbox. The user root forces folder synchronization and locks it. Any other node
        // starts with folder synchronization but lets the user switch.
        if (Panel.RemoteTreeVM.IsTwoWaySynchronization)
        {
          IsSynchronizeContent = true;
          IsCheckBoxEnabled = false;
        }
        else
        {
          if (Panel.RemoteTreeVM.Helper.SelectedNode.Equals(Panel.RemoteTreeVM.UserRootNode))
          {
            IsSynchronizeContent = false;
            IsCheckBoxEnabled = false;
          }
          else
          {
            IsSynchronizeContent = false;
            IsCheckBoxEnabled = true;
          }
        }
        SynchronizationPath = GetRemotePath(Panel.SelectedPath);
      }     
    }
  }
}
