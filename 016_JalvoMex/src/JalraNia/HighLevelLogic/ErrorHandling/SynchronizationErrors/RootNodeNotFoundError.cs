using RalvoRix;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace JalraNia.HighLevelLogic.ErrorHandling.SynchronizationErrors
{
    /// <summary>
    /// Error containing information about no-root node IBardLocalPath.
    /// </summary>
    internal class RootNodeNotFoundError : JalvoMex.ErrorHandling.SynchronizationErrors.BackgroundExceptionError
    {
        /// <param name="dbException">The thrown exception.</param>
        /// <param name="pathToElement">Path to element.</param>
        public RootNodeNotFoundError(ElementNotFoundException dbException, IBardLocalPath pathToElement)
            : base(ErrorLevelFilter.Failure, dbException,
                   string.Format("Nie mozna odnalezc korzenia synchronizacji dla elementu znajdujacego sie pod sciezka {0}."
                                 + " Wyjatek z bazy danych: {1}", pathToElement.FullPath, dbException.Message)) { }
    }
}
