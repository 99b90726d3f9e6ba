using System;

namespace JalraNia.HighLevelLogic.Exceptions
{
    /// <summary>
    /// Thrown when an error or operation type has no handler registered for it.
    /// </summary>
    internal class UnknownErrorTypeException : Exception
    {
    }
}
