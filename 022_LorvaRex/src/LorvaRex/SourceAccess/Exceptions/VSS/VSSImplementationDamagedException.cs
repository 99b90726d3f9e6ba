/*
 * Wraps an inner exception and passes a null message to the base Exception constructor.
 */
using System;

namespace LorvaRex.SourceAccess.Exceptions.VSS
{
    class VSSImplementationDamagedException: Exception
    {
        public VSSImplementationDamagedException( string desiredAssembly, Exception innerException ) :
            base(null, innerException) {}
    }
}
