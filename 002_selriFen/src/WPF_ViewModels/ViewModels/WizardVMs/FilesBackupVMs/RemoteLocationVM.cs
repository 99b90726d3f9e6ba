/*
 * Serves as the base destination step for backup wizards. It owns a remote content panel, moves
 * compression, encryption and the selected folder between that panel and the shared wizard object,
 * and checks that a usable folder is chosen. The panel is built on first open and closed with the
 * step. Opening pushes stored values into the panel, and leaving pulls them back.
 */
using System;
using selriFen.WPF_ViewModels.Utils;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_VIEW.Items.Tree;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using Language;
using selriFen.WPF_Model.Services;
using Hardcodet.Wpf.GenericTreeView;
using RalvoRix.Paths;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs
{
  public class RemoteLocationVM: WizardStepVM<FilesBackupWizardObject>
  {
    private RemoteContentPanelVM _remoteContentPanelVM;

    public override string Title
    {
      get
      {
        return Resource.ChooseRemoteLocation;
      }
    }

    public bool IsSynchronizationPanelVisible {get; set;}
   
    public RemoteContentPanelVM Panel
    {
      get { return _remoteContentPanelVM; }
      set { _remoteContentPanelVM = value; }
    }

    protected override void OnFirstOpen()
    {      
      _remoteContentPanelVM = VMContainer.BuildUpNew<RemoteContentPanelVM>();
      _remoteContentPanelVM.RemoteAction = RemoteContentAction.Backup;
      _remoteContentPanelVM.Open();
      // Copies the panel's defaults into the wizard object, then replaces the selected path with
      // the panel's initial path.
      OnLeaveStep();
      CommonObject.ResultSelectedPath = Panel.InitSelectedPath;
      // Validation waits until the panel has loaded its data, and the handler removes itself so it
      // runs only once.
      Panel.AllDataLoaded += _remoteContentPanelVM_AllDataLoaded;
    }

    void _remoteContentPanelVM_AllDataLoaded(object sender, EventArgs e)
    {
      Validate();
      Panel.AllDataLoaded -= _remoteContentPanelVM_AllDataLoaded;
    }

    protected override void OnOpen()
    {
      // Falls back to the default backup folder when no destination has been chosen yet.
      if (CommonObject.ResultSelectedPath == null)
        CommonObject.ResultSelectedPath = ModelContainer.Resolve<SettingsService>().DefaultBackupFolder;
      Panel.CompressPackages = CommonObject.CompressPackages;
      Panel.EncryptionType = CommonObject.EncryptionType;
      Panel.InitSelectedPath = CommonObject.ResultSelectedPath;
    }

    public override NextStepEffect OnLeaveStep()
    {
      CommonObject.CompressPackages = Panel.CompressPackages;
      CommonObject.EncryptionType = Panel.EncryptionType;
      CommonObject.ResultSelectedPath = Panel.SelectedPath;
      return NextStepEffect.Proceed;
    }

    protected override void OnClose()
    {
      _remoteContentPanelVM.Close();
    }

    /// <summary>
    /// Fails first when no folder is selected, then when the tree marks the path as not acceptable.
    /// A missing tree skips the second check.
    /// </summary>
    protected override void InitValidation()
    {
      this.AddValidationRule("IBardTree",
         delegate
         {
           if (Panel.SelectedPath == null)
             return Resource.NoDestinationFolderSelected;
           return (Panel.RemoteTreeVM != null && !Panel.RemoteTreeVM.IsPathAcceptable) ? Resource.NotAcceptablePath : null;
         });
    }

    /// <summary>
    /// Empty here; RemoteLocationSynchronizationVM overrides it to react to tree selection.
    /// </summary>
    public virtual void AfterSelectionChanged(object sender, RoutedTreeItemEventArgs<ITreeNode> e)
    {
    }
  }
}
