/*
 * Wraps a caught exception as a source access error that has no local path.
 */
using System;
using RalvoRix.Paths;

namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class NotVSSRelatedFileStreamException: SourceAccessException
    {
        public NotVSSRelatedFileStreamException( Exception innerException )
            : base( (IBardLocalPath)null, innerException ) {}
    }
}
