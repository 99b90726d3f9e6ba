/*
 * Event arguments that carry one local path, set at construction and read-only afterwards.
 */
using System;
using RalvoRix.Paths;

namespace JalvoMex.ObserversCommon
{
    internal class LocalPathEventArgs : EventArgs
    {
        public CymeVelLocalPath LocalPath { get; private set; }

        public LocalPathEventArgs(CymeVelLocalPath localPath)
        {
            LocalPath = localPath;
        }
    }
}
