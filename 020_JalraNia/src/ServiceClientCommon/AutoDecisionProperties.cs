/*
 * Holds the fixed answers that DummyGuiProvider returns in place of user dialogs, so the
 * non-interactive service never waits on a person. Each property is a plain get/set over its own
 * field, and the Serializable attribute lets .NET serialization handle the whole set.
 */
using System;
using JalraNia.HighLevelLogic.GUI;

namespace ServiceClientCommon
{
    [Serializable]
    public class AutoDecisionProperties
    {
        /// <summary>
        /// Returned by ShowFilesOverwriteQueryGui for every file, after the choice is posted as a
        /// message.
        /// </summary>
        private FilesSequenceUserQueryResult m_FilesOverwrite;
        private YesNoDialogResult m_RemoveFromIBard;
        /// <summary>
        /// Answers every ShowYesNoDialog query, whatever the question says.
        /// </summary>
        private YesNoDialogResult m_ShowYesNoDialog;
        private IgnoreRetryCancelResult m_UnableToDeleteFile;
        /// <summary>
        /// Returned by ShowAddElementDialog as the new name; stays null until it is set.
        /// </summary>
        private string m_NewFolderName;

        public FilesSequenceUserQueryResult FilesOverwrite
        {
            get { return m_FilesOverwrite; }
            set { m_FilesOverwrite = value; }
        }

        public YesNoDialogResult RemoveFromIBard
        {
            get { return m_RemoveFromIBard; }
            set { m_RemoveFromIBard = value; }
        }

        public YesNoDialogResult ShowYesNoDialog
        {
            get { return m_ShowYesNoDialog; }
            set { m_ShowYesNoDialog = value; }
        }

        public IgnoreRetryCancelResult UnableToDeleteFile
        {
            get { return m_UnableToDeleteFile; }
            set { m_UnableToDeleteFile = value; }
        }

        public string NewFolderName
        {
            get { return m_NewFolderName; }
            set { m_NewFolderName = value; }
        }
    }
}
