/*
 * Signals an unexpected failure during working copy creation, always with the same fixed message;
 * one constructor keeps the caught exception as the inner exception, and the other has none.
 */
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
using System;

namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class UnexpectedVssErrorException: UnableToCreateWorkingCopyException
    {
        public UnexpectedVssErrorException( Exception innerException ) :
            base( UnexpectedVssErrorExceptionMessage, innerException) { }

        public UnexpectedVssErrorException() :
            base(UnexpectedVssErrorExceptionMessage) { }

        private const string UnexpectedVssErrorExceptionMessage = "An unexpected error during working copy creation occurred";
    }
}
