/*
 * Abstract base for one row in the transfer list. It holds the ITransferTask, exposes direction,
 * file name, size and Id from it, and leaves progress, bitrate and state text to subclasses. Any
 * change of task, or a call to Update, raises PropertyChanged for all seven displayed properties
 * at once. Rows compare equal when their task Ids match.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using selriFen.WPF_Model.Services;
using selriFen.WPF_Model.Visitors;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    public abstract class TransferTaskVM : BaseViewModel
    {
        #region Fields

        private ITransferTask _transferTask;

        #endregion

        #region Properties

        public abstract string ExtendedState { get; }
        public abstract StatusTypes StateIcon { get; }

        public ITransferTask TransferTask
        {
            get { return _transferTask; }
            set
            {
                // Reassigning the same task raises nothing.
                if (_transferTask != value)
                {
                    _transferTask = value;
                    HandleTransferTaskParmasChanged();
                }
            }
        }

        public void Update()
        {
            HandleTransferTaskParmasChanged();
        }

        protected void HandleTransferTaskParmasChanged()
        {
            // Notifies by name, including the abstract Progress, Bitrate, ExtendedState and
            // StateIcon, so subclasses only need to call this to refresh their own values.
            OnPropertyChanged("Status");
            OnPropertyChanged("ExtendedState");
            OnPropertyChanged("StateIcon");
            OnPropertyChanged("Name");
            OnPropertyChanged("Progress");
            OnPropertyChanged("Bitrate");
            OnPropertyChanged("Size");
        }

        public string Status
        {
            get { return _transferTask == null ? String.Empty : _transferTask.Direction.ToString(); }
        }

        public string Name
        {
            // Shows only the file part of the local path; for example, a FullPath ending in
            // \docs\report.txt shows report.txt.
            get { return _transferTask == null ? String.Empty : Path.GetFileName(_transferTask.LocalPath.FullPath); }
        }

        public long Size
        {
            get { return _transferTask == null ? 0 : _transferTask.Size; }
        }

        public abstract float Progress { get; }

        public abstract float Bitrate { get; }

        public Guid Id
        {
            get { return _transferTask == null ? Guid.Empty : _transferTask.Id; }
        }

        #endregion

        #region Overrides of Object

        private static readonly EqualityHelper<TransferTaskVM>.EqualityHelperComparer<TransferTaskVM>
            EqualsComparer =
                (ttvm1, ttvm2) => ttvm1.Id == ttvm2.Id;

        public override bool Equals(Object obj)
        {
            return EqualityHelper<TransferTaskVM>.Equals(this, obj, EqualsComparer);
        }

        public override Int32 GetHashCode()
        {
            // The hash is built from the same Id that equality uses, so rows that compare equal
            // also hash alike.
            return EqualityHelper<TransferTaskVM>.GetHashCode(Id);
        }

        #endregion
    }
}
