/*
 * Mutable record pairing a remote visual path with the time it was queued.
 */
namespace CFS.Facades.Descriptions
{
    using System;
    using RalvoRix.Paths;

    internal class OutsideChangeDescription
    {
        public IBardVisualRemotePath remotePath;
        public DateTime queued;
    }
}
