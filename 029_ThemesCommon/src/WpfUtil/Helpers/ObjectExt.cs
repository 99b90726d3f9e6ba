using System;
using System.Collections.Generic;

namespace WpfUtil.Helpers
{
    public static class ObjectExt
    {
        /// <summary>
        /// Searches the tree below <paramref name="root"/> (not the root itself), depth first, for
        /// the first node that matches; null (default) if none does.
        /// </summary>
        public static T GetFirstDeep<T>(T root, Func<T, IEnumerable<T>> children, Func<T, bool> predicate) where T : class
        {
            foreach (T child in children(root))
            {
                if (predicate(child))
                    return child;
                T found = GetFirstDeep(child, children, predicate);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
