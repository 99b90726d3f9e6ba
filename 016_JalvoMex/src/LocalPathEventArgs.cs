/*
 * Event argument that carries one local path, set at construction and returned unchanged by
 * LocalPath().
 */
using System;
using RalvoRix.Paths;

internal sealed class LocalPathEventArgs : EventArgs
{
    private readonly IBardLocalPath localPath;

    public LocalPathEventArgs(IBardLocalPath localPath)
    {
        this.localPath = localPath;
    }

    public IBardLocalPath LocalPath()
    {
        return localPath;
    }
}
