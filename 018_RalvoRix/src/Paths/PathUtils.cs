/*
 * Maps a descendant from one tree to the matching path under another root by carrying over the
 * segments below the root. Each step uses Combine, so every intermediate path is validated again.
 */
using System;
using System.Linq;

using RalvoRix.Paths.LocalPaths;

namespace RalvoRix.Paths
{
    /// <summary>
    /// Static helpers for transforming paths between local and remote trees
    /// </summary>
    public static class PathUtils
    {
        public static IBardVisualRemotePath TransformDescendants(
            IBardVisualRemotePath remoteRoot, IBardLocalPath localRoot, IBardLocalPath localDescendant)
        {

            string[] localDescendantSegments = localDescendant.GetSegmentsBelowAncestor(localRoot);

            // For example, local root C:\a and descendant C:\a\b\c give {"b","c"}, so the result
            // is remoteRoot/b/c.
            return localDescendantSegments.Aggregate(
                remoteRoot,
                (rra, rrele) => rra.Combine(rrele));
        }

        public static IBardLocalPath TransformDescendants(
            IBardLocalPath localRoot, IBardVisualRemotePath remoteRoot, IBardVisualRemotePath remoteDescendant)
        {
            // Uses ordinal, case-sensitive comparison, unlike GetRelationTo. A descendant with
            // fewer segments than the root throws IndexOutOfRangeException.
            for (int i = 0; i < remoteRoot.Elements.Length; i++)
            {
                if (remoteRoot.Elements[i] != remoteDescendant.Elements[i])
                {
                    throw new Exception("Remote root is not an ancestor of the remote descendant");
                }

            }

            IBardLocalPath lp = localRoot;
            // Appends only the segments beyond the root's length, in order.
            for (int i = remoteRoot.Elements.Length; i < remoteDescendant.Elements.Length; i++)
            {
                lp = lp.Combine(remoteDescendant.Elements[i]);
            }

            return lp;
        }
    }
}
