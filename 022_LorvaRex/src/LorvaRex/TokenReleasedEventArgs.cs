using System;

namespace LorvaRex
{
    /// <summary>
    /// An upload token was disposed.
    /// </summary>
    public class TokenReleasedEventArgs : EventArgs
    {
    }
}
