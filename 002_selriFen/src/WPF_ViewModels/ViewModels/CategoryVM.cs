/*
 * Keeps one expandable menu category and its list of subitems, and ensures that only one category
 * in the shared Categories collection is expanded at a time. Expanding goes through SetIsExpanded,
 * which collapses every category, optionally selects and runs this category's first enabled
 * subitem, and then marks this one expanded. SelectedItem also drives SelectedIndex: when the
 * chosen subitem opens no workspace, the list's highlighted index is moved back to the previous
 * position on the UI dispatcher.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists;
using selriFen.WPF_VIEW.Parts.ListView;
using selriFen.WPF_VIEW.Helpers;
using Unity;
using selriFen.Infrastructure;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Language;
using ThemesCommon.ViewModels.Menu;

namespace selriFen.WPF_ViewModels.ViewModels
{
    public class CategoryVM : MenuItemBase, ICategoryVM
    {
        private bool _isExpanded;
        private MenuSubitemVM _selectedItem;
        private int _selectedIndex;

        public bool IsExpanded   
        { 
            get { return _isExpanded; } 
            set
            {
                SetIsExpanded(value, true);
            }
        }

        public ObservableCollection<MenuSubitemVM> MenuItems { get; set;}

        /// <summary>
        /// The value is dereferenced at once, so callers must pass a non-null subitem.
        /// </summary>
        public MenuSubitemVM SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The position of the old selection is captured before it is overwritten, with 0
                // when nothing was selected yet; for example, an old item at index 2 makes the
                // deferred reset restore index 2.
                int currentItem = _selectedItem != null ? MenuItems.IndexOf(_selectedItem) : 0;
                _selectedItem = value;
                if (!_selectedItem.OpenWorkspace)
                {
                    // The reset is queued to a pool thread and then marshalled back through the
                    // dispatcher, so it runs after the current selection change has finished and
                    // is not overwritten by it; SelectedItem keeps the new value while only the
                    // index reverts.
                    ThreadPool.QueueUserWorkItem(delegate(object a)
                                                     {
                                                         DispatcherExt.Invoke(new Action(() => SelectedIndex = currentItem));
                                                     });
                }
                OnPropertyChanged("SelectedItem");
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// selectAndExecute is false when a caller supplies its own selection, so the first subitem
        /// is not auto-selected and run.
        /// </summary>
        private void SetIsExpanded(bool value, bool selectAndExecute)
        {
            if (value)
            {
                Categories categories = ViewContainer.Resolve<Categories>();
                foreach (CategoryVM category in categories)
                {
                    // Auto-selection and command execution happen only when switching away from
                    // another already-expanded category, and they act on this category, not on the
                    // other one.
                    if(category.IsExpanded && !category.Equals(this))
                    {
                        if (selectAndExecute)
                        {
                            SelectFirstSubcategory();
                            ExecuteSelectedItemCommand();
                        }
                    }
                    // Every category is collapsed here, including this one; this category is
                    // re-expanded only because _isExpanded is assigned after the loop.
                    category.IsExpanded = false;
                }   
            }
            _isExpanded = value;
            OnPropertyChanged("IsExpanded");
        }

        internal void SetSelectedItemAndExpand(MenuSubitemVM selectedItem)
        {
            SetIsExpanded(true, false);
            SelectedItem = selectedItem;
        }

        private void ExecuteSelectedItemCommand()
        {
            if (SelectedItem.Command != null)
            {
                SelectedItem.Command.Execute(null);
            }
        }

        private void SelectFirstSubcategory()
        {
            // Disabled subitems are skipped, so the first enabled entry in list order is selected.
            IEnumerable<MenuSubitemVM> result = MenuItems.Where(item => item.IsEnabled);
            MenuSubitemVM item = result.FirstOrDefault();
            SelectedItem = item;
        }
    }
}
