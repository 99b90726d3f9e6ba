/*
 * View model for a dialog that lists computers and logs in with the chosen one's SID. SetComputers
 * rebuilds the list and points each item's OKOperation at Logout. Clicking an item therefore
 * closes the dialog and passes that item's SID to LoginVM.LogIn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using selriFen.Infrastructure;
using selriFen.WPF_VIEW.Helpers;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.VIEW_MODEL.Items;
using WpfUtil.Collections;

namespace selriFen.VIEW_MODEL.DialogBoxes
{
    public class RemoteLogoutVM: WindowViewModel
    {
        #region Properties (3)

        /// <summary>
        /// Stays null until the first SetComputers call, so Computers returns null before then.
        /// </summary>
        private ModelObservableCollection<ComputerDataVM> _computers;
        public ModelObservableCollection<ComputerDataVM> Computers
        {
            get { return _computers; }
        }

        public ComputerDataVM SelectedComputer { get; set; }

        #endregion

        protected override void OnOpen()
        {
        }



        public void SetComputers(ICollection<KeyValuePair<string, string>> c)
        {
            if (_computers == null)
            {
                _computers = new ModelObservableCollection<ComputerDataVM>();
            }

            // The clear and refill run through DispatcherExt.Invoke, so the bound collection
            // changes on the dispatcher rather than on the caller's thread.
            DispatcherExt.Invoke( () =>
                                    {
                                        _computers.Clear();
                                        foreach (var pair in c)
                                        {
                                            // The value is the display name and falls back to the
                                            // key when empty: pair (K, "") gives Name K and SID K,
                                            // while pair (K, V) gives Name V and SID K.
                                            var vm = new ComputerDataVM(String.IsNullOrEmpty(pair.Value) ? pair.Key : pair.Value, pair.Key);
                                            vm.OKOperation = Logout;
                                            _computers.Add(vm);
                                        }
                                    });
        }

        public void Logout(ComputerDataVM dataVM)
        {
            // The dialog closes first in every case, so a null item simply closes it without
            // logging in.
            Close();
            if (dataVM != null)
            {
                VMContainer.Resolve<LoginVM>().LogIn(dataVM.SID);
            }
        }

        #region Commands (1)

        public ICommand CloseCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand.
                return new RelayCommand(param => Close());
            }
        }

        #endregion
    }
}
