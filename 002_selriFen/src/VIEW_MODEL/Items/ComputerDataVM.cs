/*
 * One row in the remote logout list, holding a display name and a SID. LogoutClicked forwards the
 * row itself to whatever OKOperation its owner assigned. The setters raise no change
 * notifications, so later edits to a bound row are not shown.
 */
using System;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.VIEW_MODEL.Items
{
    public class ComputerDataVM
    {
        #region Constructors (1)

        public ComputerDataVM(String name, String sid)
        {
            _name = name;
            _sid = sid;
        }

        #endregion

        #region Properties (3)

        private string _name;
        public string Name 
        {
            get { return _name; }
            set 
            {
                _name = value;
            }
        }

        private string _sid;
        public string SID 
        {
            get { return _sid; }
            set { _sid = value; }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            { 
                _isSelected = value;
            }
        }

        #endregion

        #region Commands (1)

        public ICommand LogoutClicked
        {
            get
            {
                // When OKOperation is null the command does nothing; otherwise the callback
                // receives this row.
                return new RelayCommand(param => {if (OKOperation != null) OKOperation(this);});
            }
        }

        #endregion

        public delegate void ComputerDataOperation(ComputerDataVM vm);
        /// <summary>
        /// RemoteLogoutVM.SetComputers sets this to its Logout method for each row it creates.
        /// </summary>
        public ComputerDataOperation OKOperation { get; set; }
    }
}
