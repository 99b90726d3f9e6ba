/*
 * Download task row whose progress, bitrate and state text come from a TransferSessionService's
 * current task info rather than from the task itself. Assigning a session raises all row
 * notifications and subscribes to SessionParamsChanged, so each change of session parameters
 * refreshes the row through Update. The state icon, by contrast, is read from the inherited
 * TransferTask.
 */
using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using selriFen.WPF_Model.Services;
using selriFen.WPF_Model.Visitors;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    internal class DownloadTransferTaskVM : TransferTaskVM
    {
        #region Fields

        private TransferSessionService _transferSession;
        /// <summary>
        /// One visitor is kept per row and reused. Accept fills it and the result is read straight
        /// afterwards, so each Accept and the read that follows must stay paired.
        /// </summary>
        private readonly ExtendedTTStateNameVisitor _toNameConverter = new ExtendedTTStateNameVisitor();

        #endregion

        #region Properties

        public TransferSessionService TransferSession
        {
            get { return _transferSession; }
            set
            {
                // The equality check stops a repeated assignment of the same session from
                // subscribing the handler a second time.
                if (_transferSession != value)
                {
                    _transferSession = value;
                    HandleTransferTaskParmasChanged();
                    _transferSession.SessionParamsChanged += UnderlyingSessionService_SessionParamsChanged;
                }
            }
        }

        #endregion

        #region Event handlers

        private void UnderlyingSessionService_SessionParamsChanged(object sender, EventArgs e)
        {
            Update();
        }

        #endregion

        #region Constructors

        public DownloadTransferTaskVM(TransferSessionService transferSessionService)
        {
            TransferSession = transferSessionService;
        }

        #endregion

        #region IDownloadTransferTaskVM

        public override float Progress
        {
            get
            {
                // Reports 0 until a session with a current task info is present.
                return TransferSession == null || TransferSession.CurrentTaskInfo == null
                           ? 0
                           : TransferSession.CurrentTaskInfo.Progress;
            }
        }

        public override float Bitrate
        {
            get
            {
                return TransferSession == null || TransferSession.CurrentTaskInfo == null
                           ? 0
                           : TransferSession.CurrentTaskInfo.Bitrate;
            }
        }

        public override string ExtendedState
        {
            get
            {
                if (TransferSession == null || TransferSession.CurrentTaskInfo == null)
                {
                    return string.Empty;
                }
                // Accept hands the visitor to the current state, after which LastName holds the
                // text for that state.
                TransferSession.CurrentTaskInfo.ExtendedState.Accept(_toNameConverter);
                return _toNameConverter.LastName;
            }
        }

        public override StatusTypes StateIcon
        {
            get
            {
                // Returns NONE while no TransferTask has been set, even if a session is attached.
                if (TransferTask == null)
                {
                    return StatusTypes.NONE;
                }
                TransferTask.ExtendedState.Accept(_toNameConverter);
                return _toNameConverter.StateIcon;
            }
        }

        #endregion
    }
}
