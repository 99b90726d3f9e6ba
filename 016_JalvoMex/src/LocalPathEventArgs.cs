using System;
using RalvoRix.Paths;

internal sealed class LocalPathEventArgs : EventArgs
{
    public IBardLocalPath LocalPath { get; private set; }
}
