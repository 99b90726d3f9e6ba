/*
 * Reports an ElementNotFoundException as a Failure-level error. Its message is built from the
 * exception's Table and Details.
 */
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic.ErrorHandling;

namespace JalvoMex.ErrorHandling.SynchronizationErrors
{
    class ExpectedElementNotFoundInDBError : BackgroundExceptionError
    {
        /// <summary>
        /// The exception must not be null, since its Table and Details are read while the base
        /// arguments are built.
        /// </summary>
        public ExpectedElementNotFoundInDBError(ElementNotFoundException elementNotFoundException)
            : base(ErrorLevelFilter.Failure, elementNotFoundException, string.Format("Element not found in database. Table: {0}. Query details: {1}.", elementNotFoundException.Table.ToString(), elementNotFoundException.Details))
        {

        }
    }
}
