/*
 * Reports a failure to copy a shadow copy into the working space area; the base formats the
 * Windows error code and shadow copy into a fixed template.
 */
namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class UnableToCopyShadowCopyAsWorkingCopy: ShadowCopyManipulationException
    {
        public UnableToCopyShadowCopyAsWorkingCopy( int windowsError, string shadowCopy ) :
            base( windowsError, shadowCopy, UnableToCopyShadowCopyAsWorkingCopyMessage ) { }

        private const string UnableToCopyShadowCopyAsWorkingCopyMessage = "A windows error = {1} occurred during copy shadow copy ({0}) to working space area";
    }
}
