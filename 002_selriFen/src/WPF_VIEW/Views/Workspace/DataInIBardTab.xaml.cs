/*
 * Code-behind for a tab that hosts a remote-content tree and keeps the tree's selection in step
 * with the view model's tree helper in both directions. A change on either side is forwarded to
 * the other. The _codeSelect and _userSelect flags stop each forwarded change from echoing back.
 * The helper is reached through DataContext, so the subscription waits for Loaded. Task buttons
 * under the bottom panel get their command parameter and opacity bound when the control
 * initializes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Hardcodet.Wpf.GenericTreeView;
using selriFen.UserControls;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_VIEW.Items.Tree;
using WpfUtil.Helpers;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    ///     Interaction logic for DataInIBardTab.xaml
    /// </summary>    
    public partial class DataInIBardTab : UserControl, IDisposable
    {
        /// <summary>
        /// True while a helper change is being pushed into the tree, so the tree's selection event
        /// is ignored meanwhile.
        /// </summary>
        private bool _codeSelect;
        /// <summary>
        /// True while a user selection is being pushed into the helper, so the helper's resulting
        /// property change is not pushed back.
        /// </summary>
        private bool _userSelect;

        public DataInIBardTab()
        {
            InitializeComponent();

            // Helper reads DataContext, so the subscription waits until Loaded.
            Loaded += (sender, args) =>
            {
                ((RemoteNodesStandardTreeHelper)Helper).PropertyChanged += HelperOnPropertyChanged;
            };
        }

        private void HelperOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_userSelect)
            {
                _codeSelect = true;

                GUICommons.Invoke(() =>
                {
                    // Only SelectedNode changes move the tree, and any other property name is
                    // ignored.
                    if (e.PropertyName == "SelectedNode" && RemoteContentTree != null)
                    {
                        var selectedNode = ((RemoteNodesStandardTreeHelper) sender).SelectedNode;
                        if (RemoteContentTree.Items != null)
                            RemoteContentTree.SelectedItem = selectedNode;
                    }
                });
                _codeSelect = false;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialization, so the buttons built from XAML under
            // BottomCommandsStackPanel can be found.
            SetTaskButtonsBindings(BottomCommandsStackPanel);
        }

        private void SetTaskButtonsBindings(Panel panel)
        {
            // Neither binding names a source, so both resolve against each button's DataContext,
            // and one instance of each is shared by all buttons.
            var binding = new Binding("SelectedPath");
            var lightenConverter = (IValueConverter)FindResource("LightenConverter");
            var binding2 = new Binding("IsFetchingFileDesc") { Converter = lightenConverter };

            var buttons = panel.GetDescendants<WpfUtil.Controls.TaskButton>();

            foreach (var taskButton in buttons)
            {
                taskButton.SetBinding(ButtonBase.CommandParameterProperty, binding);
                taskButton.SetBinding(OpacityProperty, binding2);
            }
        }

        public ITreeIBardTreePathHelper Helper
        {
            get
            {
                // Throws if DataContext is not a DataInIBardVM, and a null DataContext fails at
                // vm.Helper.
                var vm = (DataInIBardVM) DataContext;
                return vm.Helper;
            }
        }

        private void RemoteContentTree1_OnSelectedItemChanged(object sender, RoutedTreeItemEventArgs<ITreeNode> e)
        {
            if (!_codeSelect)
            {
                _userSelect = true;
                // A null new item means the selection was cleared, so the old item's root is
                // selected instead.
                if (e.NewItem != null)
                {
                    e.NewItem.Select();
                }
                else
                {
                    e.OldItem.Root.Select();
                }
                _userSelect = false;
            }
        }


        #region Dispose

        bool _disposed;

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The object was disposed explicitly, so the finalizer need not run.
                    GC.SuppressFinalize(this);
                    ManagedCleanup();
                }
                // Runs on both paths, but the finalizer passes false, so RemoteContentTree is left
                // alone then.
                UnmanagedCleanup();
                _disposed = true;
            }
        }

        protected virtual void ManagedCleanup()
        {
            RemoteContentTree.Dispose();
        }

        protected virtual void UnmanagedCleanup()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        ~DataInIBardTab()
        {
            Dispose(false);
        }

        #endregion
    }
}
