using System.Windows.Controls;
using System.Windows.Data;
using selriFen.Infrastructure;
using selriFen.WPF_View.Assemblers;
using selriFen.WPF_ViewModels.ViewModels.ContextMenu;

namespace selriFen.WPF_View.ContextMenu
{
    /// <summary>
    /// Builds the tray icon's context menu over ContextMenuVM and registers it, so that
    /// TaskbarIconAssembler gives it to the icon.
    /// </summary>
    public class ContextMenuAssembler : BaseAssembler
    {
        public override void Assembly()
        {
            var menu = new System.Windows.Controls.ContextMenu { DataContext = VMContainer.Resolve<ContextMenuVM>() };
            menu.Items.Add(CreateItem("OpenMenuItem", "OpenCommand"));
            menu.Items.Add(CreateItem("LogoutMenuItem", "LogoutCommand"));
            menu.Items.Add(new Separator());
            menu.Items.Add(CreateItem("ExitMenuItem", "ExitCommand"));
            ViewContainer.RegisterInstance(menu);
        }

        private static MenuItem CreateItem(string name, string commandPath)
        {
            var item = new MenuItem { Name = name };
            item.SetBinding(MenuItem.CommandProperty, new Binding(commandPath));
            return item;
        }
    }
}
