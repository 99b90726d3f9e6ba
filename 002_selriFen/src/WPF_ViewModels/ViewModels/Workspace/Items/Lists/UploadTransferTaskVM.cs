/*
 * Upload task row that reads progress, bitrate and state straight from the inherited TransferTask.
 * It returns 0, an empty string or NONE while no task is set.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using selriFen.WPF_Model.Visitors;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items.Lists
{
    #region Transfer tasks

    internal class UploadTransferTaskVM : TransferTaskVM
    {
        /// <summary>
        /// Each row has its own visitor. Accept fills it, and LastName or StateIcon is read
        /// immediately afterwards.
        /// </summary>
        private readonly ExtendedTTStateNameVisitor _toNameConverter = new ExtendedTTStateNameVisitor();

        public override float Progress
        {
            get { return TransferTask == null ? 0 : TransferTask.Progress; }
        }

        public override float Bitrate
        {
            get { return TransferTask == null ? 0 : TransferTask.Bitrate; }
        }

        public override string ExtendedState
        {
            get
            {
                if (TransferTask == null)
                {
                    return string.Empty;
                }
                // ExtendedState and StateIcon both run the visitor on the same task state and read
                // different results from it.
                TransferTask.ExtendedState.Accept(_toNameConverter);
                return _toNameConverter.LastName;
            }
        }

        public override StatusTypes StateIcon
        {
            get
            {
                if (TransferTask == null)
                {
                    return StatusTypes.NONE;
                }
                TransferTask.ExtendedState.Accept(_toNameConverter);
                return _toNameConverter.StateIcon;
            }
        }
    }

    #endregion
}
