using System;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace JalraNia.HighLevelLogic.ErrorHandling.SynchronizationErrors
{
    /// <summary>
    /// Error occurring when element exists in the database but it's type is different from the element on local drive.
    /// </summary>
    internal class ElementOnLocalDriveHasDiffrentType : BackgroundError
    {
        /// <summary>
        /// Reported at Information level, so it is dispatched under the default filter and only
        /// logged under any stricter filter.
        /// </summary>
        public ElementOnLocalDriveHasDiffrentType(IBardLocalPath localPath, ISynchronizedElement elementInDatabase)
            : base (ErrorLevelFilter.Information, String.Format("Element previously synchronized: {0}. Element on local drive {1}.", elementInDatabase.LocalPath.FullPath, localPath.FullPath)) { }

    }
}
