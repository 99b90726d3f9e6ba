/*
 * Base for multi-page wizards. It holds the list of page view models and a selected index, and
 * opens each page as it becomes current. Moving to a page recomputes whether Next and Prev apply,
 * and Next moves on only when the current page shows no errors once they are made visible. OK
 * needs every page free of errors, _allDataSaved true and Next off; each page's Validated event
 * has that re-checked. The four commands are created lazily, and subclasses may override them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.WPF_ViewModels.ViewModels.WizardVMs
{
    public class WizardVM : WindowViewModel
    {
        #region Fields
        private int _selectedIndex = -1;
        private List<BaseViewModel> _wizardVMsList = new List<BaseViewModel>();
        private bool _nextAvailable;
        private bool _prevAvailable;
        private BaseViewModel _currentModel;
        protected ICommand _OKPressed;
        protected ICommand _cancelPressed;
        protected ICommand _prevPressed;
        protected ICommand _nextPressed;
        #endregion

        #region UI dataBinding
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // Takes the value without range checks. An empty page list forces -1 and turns
                // both buttons off.
                _selectedIndex = value;
                if (_wizardVMsList.Count == 0)
                {
                    _selectedIndex = -1;
                    NextAvailable = false;
                    PrevAvailable = false;

                }
                else
                {
                    // With three pages, index 0 gives Next on and Prev off, index 1 both on, and
                    // index 2 Next off and Prev on; -1 turns both off.
                    NextAvailable = _selectedIndex != _wizardVMsList.Count - 1 && _selectedIndex != -1;
                    PrevAvailable = _selectedIndex != 0 && _selectedIndex != -1;
                }
                // Setting CurrentModel opens that page, so every move to a page calls its Open
                // again.
                CurrentModel = _selectedIndex != -1 ? WizardVMsList[SelectedIndex] : null;
                OnPropertyChanged("SelectedIndex");
            }
        }
        public BaseViewModel CurrentModel
        {
            get { return _currentModel; }
            set
            {
                _currentModel = value;
                if (_currentModel != null)
                {
                    _currentModel.Open();
                }
                OnPropertyChanged("CurrentModel");
            }
        }
        public List<BaseViewModel> WizardVMsList
        {
            get { return _wizardVMsList; }
            set
            {
                _wizardVMsList = value;
                foreach (var bvm in _wizardVMsList)
                {
                    // Subscribes each page's Validated event, so OK is re-checked when that page
                    // validates.
                    bvm.Validated += new EventHandler<EventArgs>(vm_Validated);
                }
                OnPropertyChanged("WizardVMsList");
            }
        }
        
        public bool NextAvailable
        {
            get { return _nextAvailable; }
            set
            {
                _nextAvailable = value;
                OnPropertyChanged("NextAvailable");
            }
        }
        public bool PrevAvailable
        {
            get { return _prevAvailable; }
            set
            {
                _prevAvailable = value;
                OnPropertyChanged("PrevAvailable");
            }
        }
        protected bool _allDataSaved = true;
        public bool OkAvailable
        {
            get
            {
                // Starts from _allDataSaved and ANDs in each page's error state. The result then
                // needs Next off: with three valid pages at index 1, NextAvailable is true, so OK
                // stays off.
                bool result = _allDataSaved;
                for (int i = 0; i < _wizardVMsList.Count; i++ )
                {
                    result &= !_wizardVMsList[i].ErrorCollection.HasError;
                }
                return result && !NextAvailable;
            }
            set
            {
                // The value assigned is ignored; setting it only raises the change notice.
                OnPropertyChanged("OkAvailable");
            }
        }
        
        void vm_Validated(object sender, EventArgs e)
        {
            OnPropertyChanged("OkAvailable");
        }

        private void HandlePrevTab()
        {
            // Moves back without checking the errors of the page being left.
            SelectedIndex = SelectedIndex - 1;
            OnPropertyChanged("OkAvailable");
        }

        private void HandleNextTab()
        {
            // Shows the current page's errors first. The index moves only if the page has none,
            // and OK is re-checked either way. CurrentModel must not be null here.
            CurrentModel.ErrorVisibility = true;
            if (!CurrentModel.ErrorCollection.HasError)
            {
                SelectedIndex = SelectedIndex + 1;
            }
            OnPropertyChanged("OkAvailable");
        }
        #endregion

        #region Commands
        public virtual ICommand OkPressed
        {
            get
            {
                return this.LazyInit(ref _OKPressed, () => new RelayCommand(
                    param =>
                    {
                        // By default OK only shows the last page's errors; DBBackupWizardVM
                        // overrides this.
                        _wizardVMsList[_wizardVMsList.Count - 1].ErrorVisibility = true;
                        return;
                    }));
            }
        }
        public virtual ICommand CancelPressed
        {
            get
            {
                return this.LazyInit(ref _cancelPressed, () => new RelayCommand(
                    param =>
                    {
                        Close();
                        return;
                    }));
            }
        }
        public virtual ICommand PrevPressed
        {
            get
            {
                return this.LazyInit(ref _prevPressed, () => new RelayCommand(
                    param =>
                    {
                        HandlePrevTab();
                        return;
                    }));
            }
        }
        public virtual ICommand NextPressed
        {
            get
            {
                return this.LazyInit(ref _nextPressed, () => new RelayCommand(
                    param =>
                    {
                        HandleNextTab();
                        return;
                    }));
            }
        }
        #endregion
    }
}
