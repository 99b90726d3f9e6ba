/*
 * Combinable visit flags; Abort is zero, meaning that no continue flag is set.
 */
using System;

[Flags]
internal enum VisitFlags
{
    Abort = 0,
    ContinueSiblings = 1,
    ContinueChildren = 2,
    ContinueAncestor = 4,
}
