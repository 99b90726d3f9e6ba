using System;
using System.Collections.Generic;

namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class UsnFilter
    {
        public Dictionary<string, bool> InvestigatedSubdirectories { get; private set; } // true = recursive
        public HashSet<string> ExcludedExtensions { get; private set; }
        public UsnReason? Reasons { get; private set; }
        public Int64? MaxAmount { get; private set; }
        public Int64? StartFrom { get; private set; }
        public Int64? StopAt { get; private set; }

        // pode ser passado Null caso nada interesse como criterio
        public UsnFilter(Dictionary<string, bool> investigatedSubdirectories, HashSet<string> excludedExtensions, UsnReason? reasons, Int64? maxAmount, Int64? startFrom, Int64? stopAt)
        {
            InvestigatedSubdirectories = investigatedSubdirectories;
            ExcludedExtensions = excludedExtensions;
            Reasons = reasons;
            MaxAmount = maxAmount;
            StopAt = stopAt;

            StartFrom = startFrom;
        }

        public bool Match(UsnRecord extended)
        {
            try
            {
                bool filtra = true;
                string path = extended.FullPath;
                if (InvestigatedSubdirectories != null)
                {
                    if (path == null)
                    { // partition or disk changed, or it was deleted (fs was changed not resolved)
                        return false;
                    }
                    filtra = false;
                    foreach (string subdirectory in InvestigatedSubdirectories.Keys)
                    {
                        if ((InvestigatedSubdirectories[subdirectory] && path.StartsWith(subdirectory))
                            ||
                            (!InvestigatedSubdirectories[subdirectory] && path.Equals(subdirectory)))
                        {
                            filtra = true;
                            break;
                        }
                    }
                }

                if (!filtra)
                    return false;

                if (ExcludedExtensions != null && path != null)
                {
                    foreach (string extension in ExcludedExtensions)
                    {
                        if (extended.FileName.EndsWith(extension))
                        { 
                            return false;
                        }
                    }
                }
            }
            catch (UnableToDetermineFilePathException)
            { // chegou aqui porque ele nao conseguiu determinar o filepath, podem ter apagado a Pasta no meio da 
                // determinação, críticas não importam, o resto sim
                if (InvestigatedSubdirectories != null || ExcludedExtensions != null)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
