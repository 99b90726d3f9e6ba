using selriFen.MODEL.Helpers;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Action
{
    /// <summary>
    /// The "open the virtual drive" action: opening it starts the drive's launcher.
    /// </summary>
    public class IBardDataActionVM : BaseViewModel
    {
        protected override void OnOpen()
        {
            AppStarter.ShowVirtualDrive();
        }
    }
}
