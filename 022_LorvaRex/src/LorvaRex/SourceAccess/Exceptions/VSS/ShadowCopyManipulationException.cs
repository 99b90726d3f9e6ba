/*
 * Base for shadow copy failures: fills the caller's message template with the Windows error code
 * as {0} and the shadow copy as {1}.
 */
using JalraNia.FunctionalSubsystems.TransferTaskMangement.WorkingCopies.Exceptions;
namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class ShadowCopyManipulationException: UnableToCreateWorkingCopyException
    {
        public ShadowCopyManipulationException( int windowsError, string shadowCopy, string message )
            : base( string.Format( message, windowsError, shadowCopy ) ) { }
    }
}
