/*
 * Serializable container of dialog-result values and a folder name, with no logic of its own.
 */
using System;
using JalraNia.HighLevelLogic.GUI;

namespace ServiceClientCommon
{
    /// <summary>
    /// Every property type must also be serializable, or serializing this class fails.
    /// </summary>
    [Serializable]
    public class AutoDecisionProperties
    {
        public FilesSequenceUserQueryResult FilesOverwrite { get; set; }
        public YesNoDialogResult RemoveFromIBard { get; set; }
        public YesNoDialogResult ShowYesNoDialog { get; set; }
        public IgnoreRetryCancelResult UnableToDeleteFile { get; set; }
        public String NewFolderName { get; set; }
    }
}
