using System;

/// <summary>
/// Base of the cache's own exceptions.
/// </summary>
[Serializable]
internal class CoreException : Exception
{
    public CoreException(string message) : base(message)
    {
    }
}
