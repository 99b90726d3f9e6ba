using Language;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;

namespace selriFen.VIEW_MODEL.Wizards.FilesSynchronizationVM
{
  /// <summary>
  /// Local-folder step of the two-way sync wizard: one existing folder.
  /// </summary>
  public class FilesSynchronizationVM : LocalLocationVM
  {
    public override string Title
    {
      get { return Resource.SelectDirectoryToSynchronize; }
    }

    public string LocalFolder
    {
      get { return Roots != null && Roots.Length > 0 ? Roots[0] : null; }
      set { Roots = string.IsNullOrEmpty(value) ? null : new[] { value }; }
    }
  }
}
