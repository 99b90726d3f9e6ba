/*
 * Lists pairs of old and new localization paths, one SynchronizationMappingVM per
 * ChangedLocalizationPair. Each row reads and writes the pair it was given, so a NewPath edited in
 * the view is stored on that same pair object. Each row also carries a list position through
 * IHasItemIndex and an AddResponse slot.
 */
using System.Collections.Generic;
using JalraNia.HighLevelLogic;
using RalvoRix.Paths;
using WpfUtil.Collections;
using WpfUtil.Collections.Items;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    public class SynchronizationMappingVMsList : ModelObservableCollection<SynchronizationMappingVM>
    {
        public SynchronizationMappingVMsList()
        {
        }

        /// <summary>
        /// Rows are added in the order in which the collection enumerates the pairs.
        /// </summary>
        public SynchronizationMappingVMsList(ICollection<ChangedLocalizationPair> list)
        {
            foreach (ChangedLocalizationPair pair in list)
            {
                AddInternal(new SynchronizationMappingVM(pair));
            }
        }

    }
}

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    public class SynchronizationMappingVM : BaseViewModel, IHasItemIndex
    {
        #region Fields

        private readonly ChangedLocalizationPair _pair;
        private SelectAddResponse _addResponse;

        #endregion

        #region Properties

        public ChangedLocalizationPair ChangePair
        {
            get { return _pair; }
        }

        public string OldPath
        {
            get
            {
                return _pair.OldLocalizationPath.FullPath;
            }
        }

        public string NewPath
        {
            get
            {
                // With no new path set, the cell shows the pair's default text instead.
                if (_pair.NewLocalizationPath != null) return _pair.NewLocalizationPath.FullPath;
                else return _pair.DefaultNewLocalizationCellText;
            }
            set
            {
                // A null value clears the new path, after which the getter shows the default text
                // again. Any other string is wrapped as a remote path.
                this._pair.NewLocalizationPath = value == null ? null : IBardVisualRemotePath.Wrap(value);
                OnPropertyChanged("NewPath");
            }
        }

        public SelectAddResponse AddResponse
        {
            get { return _addResponse; }
            // Plain storage with no change notification.
            set { _addResponse = value; }
        }

        #endregion

        #region Ctors

        public SynchronizationMappingVM(ChangedLocalizationPair pair)
        {
            _pair = pair;
        }

        #endregion

        #region IHasItemIndex

        /// <summary>
        /// Starts at -1, so UserFriendlyItemIndex reads "0." until a position is assigned;
        /// ItemIndex 2 shows "3.".
        /// </summary>
        private int _itemIndex = -1;
        public string UserFriendlyItemIndex
        {
            get { return (ItemIndex + 1) + "."; }
        }

        public int ItemIndex
        {
            get { return _itemIndex; }
            set
            {
                this._itemIndex = value;
                OnPropertyChanged("ItemIndex");
                OnPropertyChanged("UserFriendlyItemIndex");
            }
        }

        #endregion
    }
}
