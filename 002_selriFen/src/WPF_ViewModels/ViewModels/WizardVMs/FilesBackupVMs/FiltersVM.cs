/*
 * Wizard step for choosing the filter of a files backup. It wraps a workspace FiltersVM that holds
 * the list, the selection and the add, remove and edit commands. The chosen filter travels through
 * CommonObject: OnOpen loads it into the inner view model, and OnLeaveStep writes it back. Changes
 * to the inner selection are relayed to the view and revalidated. The step is valid only while the
 * choice is still in the list and has a non-zero ProfileId. The list, selection and commands all
 * read the inner view model, so OnFirstOpen must have built it first.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;


using IBardClient.WPF_Model;
using IBardClient.WPF_Model.Objects;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels.Workspace;
using selriFen.WPF_ViewModels.ViewModels.Workspace.Items;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using System.Windows.Input;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs
{
    public class FiltersVM : WizardStepVM<FilesBackupWizardObject>
    {
        #region WizardStepBase<FilesBackupWizardObject> overrides
        public override string Title
        {
            get { return Language.Resource.ChooseFilter; }
        }

        #region ApplicationStructure DataBinding property implemenation
        public ObservableCollection<FilterVM> FiltersList
        {
            get { return _filtersVM.FiltersList; }
        }

        public FilterVM SelectedFilter
        {
            get { return _filtersVM.SelectedFilter; }
            set
            {
                // A null from the view (the selection cleared) is ignored, so a filter stays chosen.
                // The view also writes it when the chosen filter is removed: the step is validated.
                if (value == null)
                {
                    Validate();
                    return;
                }
                // Stores the choice, then runs the inner edit command with the new item's index.
                // After that it announces the selection, its edit version and the index.
                _filtersVM.SelectedFilter = value;
                if (_filtersVM.SelectedFilter != null)
                {
                    _filtersVM.EditFilterCommand.Execute(SelectedIndex);
                    OnPropertyChanged("SelectedFilter");  
                    OnPropertyChanged("ForEdit");
                    OnPropertyChanged("SelectedIndex");
                }
                Validate();
            }
        }

        /// <summary>
        /// Returns -1 when nothing is chosen, otherwise the item's own ItemIndex.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (_filtersVM.SelectedFilter != null)
                {
                    return _filtersVM.SelectedFilter.ItemIndex;
                }
                else
                {
                    return -1;
                }
            }
        }

        private selriFen.WPF_ViewModels.ViewModels.Workspace.FiltersVM _filtersVM;

        public FilterForEditVM ForEdit { get { return _filtersVM.SelectedFilterForEditVersion; } }

        public ICommand AddFilterCommand
        {
            get { return _filtersVM.AddFilterCommand; }
        }

        public ICommand RemoveFilterCommand
        {
            get { return _filtersVM.RemoveFilterCommand; }
        }

        public ICommand EditFilterCommand
        {
            get { return _filtersVM.EditFilterCommand; }
        }

        #endregion

        protected override void OnFirstOpen()
        {
            // Error display starts off, so the first view of this step shows no validation
            // message.
            ErrorVisibility = false;
            _filtersVM = VMContainer.BuildUpNew<selriFen.WPF_ViewModels.ViewModels.Workspace.FiltersVM>();
            _filtersVM.Open();
            // The handler is attached before the first filter is chosen, so that choice is relayed
            // and validated. The list must not be empty for index 0. OnLeaveStep then gives
            // CommonObject a filter from the start.
            _filtersVM.PropertyChanged += new PropertyChangedEventHandler(_filtersVM_PropertyChanged);
            _filtersVM.SelectedFilter = FiltersList[0];
            OnLeaveStep();
        }

        void _filtersVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only selection changes are relayed; the step ignores other inner property changes.
            if (e.PropertyName == "SelectedFilter")
            {
                OnPropertyChanged(e.PropertyName);
                OnPropertyChanged("ForEdit");
                Validate();
            }

        }

        protected override void OnOpen()
        {
            // Restores the choice kept in CommonObject and expands that same filter.
            _filtersVM.SelectedFilter = CommonObject.SelectedFilter;
            _filtersVM.ExpandedFilter = _filtersVM.SelectedFilter;
        }

        public override NextStepEffect OnLeaveStep()
        {
            // Never blocks. The wizard's Next handling checks this step's errors instead.
            CommonObject.SelectedFilter = _filtersVM.SelectedFilter;
            return NextStepEffect.Proceed;
        }
        #endregion
        protected override void OnClose()
        {
            // Closes the inner view model that OnFirstOpen opened.
            _filtersVM.Close();
        }

        protected override void InitValidation()
        {
            AddValidationRule("SelectedFilter", () =>
                {
                    // A chosen filter that was removed from the list (or none) is no choice.
                    if (!FiltersList.Contains(SelectedFilter))
                    {
                        return Language.Resource.ChooseFilter;
                    }
                    // A filter with ProfileId 0 is rejected with the message below.
                    if (SelectedFilter.ProfileId == 0)
                    {
                        return "Not saved profile!";
                    }
                    return null;
                });
        }
    }

}
