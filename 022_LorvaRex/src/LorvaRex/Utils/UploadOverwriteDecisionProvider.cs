/*
 * Turns the user's answers to an overwrite prompt into per-file overwrite decisions, remembering
 * answers that apply to all files. Answers about the current file only leave the provider unset,
 * so the next file prompts again. Accept-all, reject-all and cancel fix every later result without
 * further prompting.
 */
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;

namespace LorvaRex.Utils
    {
    public class UploadOverwriteDecisionProvider : IUploadOverwriteDecisionProvider
        {
        #region Nested types
        private enum OverwriteFilesData
            {
            SKIP = 0,
            OVERWRITE_FILES = 1,
            NOT_INIT = 2
            }
        #endregion

        #region Fields
        private readonly IGuiDispatcher _guiProvider;

        private bool _userCancelled;
        private bool _changeName;

        /// <summary>
        /// Starts at NOT_INIT; once it becomes SKIP or OVERWRITE_FILES it never returns, so this
        /// instance shows no further prompts.
        /// </summary>
        private OverwriteFilesData _overwriteData = OverwriteFilesData.NOT_INIT;
        #endregion

        public UploadOverwriteDecisionProvider(IGuiDispatcher guiProvider)
            {
            _guiProvider = guiProvider;
            }

        #region Implementation of IUploadOverwriteDecisionProvider

        public bool ShouldOverwrite(GuiProviderContext guiCtx, string fileName)
            {
            bool res = false;
            if (_overwriteData == OverwriteFilesData.NOT_INIT)
                {
                // Cleared on each prompt, so ShouldChangeName is true only right after a
                // ChangeName answer; a latched all-files answer always came from a prompt that
                // cleared it, so it then stays false.
                _changeName = false;
                FilesSequenceUserQueryResult answer = _guiProvider.GetGui(guiCtx).ShowFilesOverwriteQueryGui(fileName);
                switch (answer)
                    {
                    case FilesSequenceUserQueryResult.RejectedAll:
                        _overwriteData = OverwriteFilesData.SKIP;
                        break;
                    case FilesSequenceUserQueryResult.RejectedCurrent:
                        res = false;
                        break;
                    // Cancel both latches SKIP, so every later file is refused, and sets
                    // UserCancelled for the caller to check.
                    case FilesSequenceUserQueryResult.Cancelled:
                        _userCancelled = true;
                        _overwriteData = OverwriteFilesData.SKIP;
                        break;
                    case FilesSequenceUserQueryResult.AcceptedAll:
                        _overwriteData = OverwriteFilesData.OVERWRITE_FILES;
                        break;
                    case FilesSequenceUserQueryResult.AcceptedCurrent:
                        res = true;
                        break;
                    case FilesSequenceUserQueryResult.ChangeName:
                        res = false;
                        _changeName = true;
                        break;
                    // An unlisted answer gives false and leaves the state unset, so the next call
                    // prompts again.
                    default:
                        break;
                    }
                }
            // Example: AcceptedCurrent returns true and stays NOT_INIT; a second call answered
            // AcceptedAll returns true and latches OVERWRITE_FILES; a third call returns true
            // without any prompt.
            if (_overwriteData == OverwriteFilesData.OVERWRITE_FILES)
                {
                res = true;
                }
            else if (_overwriteData == OverwriteFilesData.SKIP)
                {
                res = false;
                }
            return res;
            }

        public bool ShouldChangeName
            {
            get
                {
                return _changeName;
                }
            }

        public bool UserCancelled
            {
            get
                {
                return _userCancelled;
                }
            }

        #endregion
        }
    }
