/*
 * Pairs a remote path with a DateTime, using plain public fields.
 */
using System;
using RalvoRix.Paths;

sealed class RemotePathRecord
{
    public IBardVisualRemotePath RemotePath;
    public DateTime Timestamp;
}
