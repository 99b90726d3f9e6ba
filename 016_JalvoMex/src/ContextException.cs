/*
 * Exception that carries the OperationBase it was raised for, so a handler can read it back
 * through GetContext along with the message and any inner exception.
 */
using System;

internal sealed class ContextException : Exception
{
    private readonly OperationBase _context;

    public ContextException(OperationBase context, string message)
        : base(message)
    {
        _context = context;
    }

    public ContextException(OperationBase context, string message, Exception innerException)
        : base(message, innerException)
    {
        _context = context;
    }

    public OperationBase GetContext()
    {
        return _context;
    }
}
