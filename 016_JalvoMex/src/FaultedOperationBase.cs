/*
 * Base for operations that ended in error: it keeps the exception given at construction and
 * exposes it read-only through Failure.
 */
using System;

internal abstract class FaultedOperationBase : OperationBase
{
    private readonly Exception failure;

    protected FaultedOperationBase(RootNode root, Exception failure, string name)
        : base(root, name)
    {
        this.failure = failure;
    }

    public Exception Failure
    {
        get
        {
            return failure;
        }
    }
}
