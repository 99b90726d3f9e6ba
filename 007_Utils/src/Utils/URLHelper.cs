/*
 * Drops the last slash-separated segment of a path.
 */
using System;
using System.Linq;

namespace Utils
{
    public static class URLHelper
    {
        public static string GetParent(string uri)
        {
            string[] splitted = uri.Split("/".ToCharArray());

            if (splitted.Length > 0)
            {
                // "a/b/c" gives "a/b", "a/b/" gives "a/b", and "abc" gives an empty string.
                string retval = string.Join("/", splitted, 0, splitted.Length - 1);
                return retval;
            }

            return string.Empty;
        }
    }
}
