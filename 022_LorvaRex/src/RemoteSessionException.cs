/*
 * An exception that carries a reason text, which GetErrorText returns and only the private
 * SetReason assigns.
 */
using System;


[Serializable]
internal sealed class RemoteSessionException : Exception
{
    private string _reason;

    public string GetErrorText()
    {
        return _reason;
    }

    private void SetReason(string reason)
    {
        _reason = reason;
    }
}
