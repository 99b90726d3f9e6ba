using System.Windows;
using selriFen.WPF_View.Assemblers;
using selriFen.WPF_View.Views.Workspace.Assemblers;

namespace selriFen.WPF_View.Views.Assemblers.PreLoad
{
    /// <summary>
    /// Loads the views of the main window's tabs (the templates that map each tab's view model to
    /// its view) into the application's resources.
    /// </summary>
    public class PreLoadAssembler : BaseAssembler
    {
        public override void Assembly()
        {
            Application.Current.Resources.MergedDictionaries.Add(new TabVMToViewMappings());
        }
    }
}
