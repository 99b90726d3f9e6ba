/*
 * Signals that a working copy cannot be created because the working space area lacks room, and
 * always carries one fixed message.
 */
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class NotEnoughSpaceInWorkingSpaceArea: UnableToCreateWorkingCopyException
    {
        public NotEnoughSpaceInWorkingSpaceArea() :
            base( NotEnoughSpaceInWorkingSpaceAreaMessage ) { }

        private const string NotEnoughSpaceInWorkingSpaceAreaMessage = "There is not enough space in working space area to perform backup";
    }
}
