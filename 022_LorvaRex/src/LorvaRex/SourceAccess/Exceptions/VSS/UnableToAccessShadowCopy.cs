/*
 * Reports a failure to access a shadow copy; the error code and shadow copy go to the base, which
 * formats them into a fixed template.
 */
namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class UnableToAccessShadowCopy: ShadowCopyManipulationException
    {
        public UnableToAccessShadowCopy( int windowsError, string shadowCopy ) :
            base( windowsError, shadowCopy, UnableToAccessShadowCopyMessage ) { }

        private const string UnableToAccessShadowCopyMessage = "An error occurred during access to shadow copy: {0}, windows error = {1}";
    }
}
