/*
 * Event arguments that carry one ObservedRoot, set at construction and read-only afterwards.
 */
using System;

namespace JalvoMex.ObserversCommon
{
    internal class ObservedRootEventArgs : EventArgs
    {
        internal ObservedRoot ObservedRoot { get; private set; }

        internal ObservedRootEventArgs(ObservedRoot observedRoot)
        {
            this.ObservedRoot = observedRoot;
        }
    }
}
