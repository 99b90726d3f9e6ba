using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.IO;

namespace Utils
{
    /// <summary>
    /// Provides extended functionlity for Windows paths (relative path support, path cleaning etc.
    /// </summary>
    public class PathExt
    {
        //get short file name
        [DllImport("kernel32.dll")]
        private static extern uint GetShortPathName(string lpszLongPath,
    StringBuilder lpszShortPath, int cchBuffer);

        //get long file name
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint GetLongPathName(string ShortPath, StringBuilder sb, int buffer);


        private static Regex _pathRegEx;
        /// <summary>
        /// The regex is built on first use and cached; the null check is not locked, so concurrent
        /// first calls may each build one.
        /// </summary>
        private static Regex PathRegEx()
        {
            if (_pathRegEx == null)
            {
                // Requires a drive letter, ".", a UNC "\\" or "/" at the start, followed by
                // letters, digits, "-", "_", slashes, whitespace, ".", "(" or ")" only.
                var pattern = @"^(\w\:|\.|\\\\|\/)([a-z]|[A-Z]|[0-9]|-|_|\\|\/|\s|\.|\(|\))+(\==\?|\.\w+)*$";
                _pathRegEx = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

            }
            return _pathRegEx;
        }

        public static bool IsValid(string path)
        {
            return PathRegEx().IsMatch(path);
        }

        public static bool IsValidOrEmpty(string path)
        {
            // Trim throws on a null path, so null is never reported as empty.
            path = path.Trim();
            return string.IsNullOrEmpty(path) || IsValid(path);
        }

        public static string Relativize(string basePath, string absolutePath)
        {
            // Only Path.DirectorySeparatorChar is split on, so "/" separators stay inside
            // segments.
            var baseDirs = basePath.Trim(new char[] { Path.DirectorySeparatorChar }).Split(new char[] { Path.DirectorySeparatorChar });
            var absDirs = absolutePath.Trim(new char[] { Path.DirectorySeparatorChar }).Split(new char[] { Path.DirectorySeparatorChar });

            // Get the shortest of the two paths
            int minDirsLength = Math.Min(baseDirs.Length, absDirs.Length);

            // Use to determine where in the loop we exited
            int lastCommonRootIndex;

            // Find common root
            for (lastCommonRootIndex = 0; lastCommonRootIndex < minDirsLength; lastCommonRootIndex++)
            {
                // Segments are compared case-insensitively, so "C:\Data" and "c:\data" share a
                // root.
                if (!baseDirs[lastCommonRootIndex].ToLower().Equals(absDirs[lastCommonRootIndex].ToLower()))
                    break;
            }


            // If we didn't find a common prefix then return the absolute path
            if (lastCommonRootIndex == 0)
            {
                // Nothing in common
                return absolutePath;
            }

            // Build up the relative path
            string relativePath = string.Empty;
            // Add on the ..
            for (int index = lastCommonRootIndex; index < baseDirs.Length; index++)
            {
                // The separator goes between ".." parts only, giving "..\.." rather than "\..\..".
                if (index > lastCommonRootIndex)
                    relativePath += Path.DirectorySeparatorChar;

                relativePath += "..";
            }

            // When base is fully contained in the target, "." starts the path so folders can be
            // appended after a separator.
            if (relativePath.Length == 0)
                relativePath = ".";

            // Add on the folders
            for (int index = lastCommonRootIndex; index < absDirs.Length; index++)
            {
                relativePath += Path.DirectorySeparatorChar;
                relativePath += absDirs[index];
            }

            // Drops the leading ".\" added above, so base "C:\a" and target "C:\a\b" give "b",
            // while base "C:\a\x" gives "..\b".
            if (relativePath.StartsWith("." + Path.DirectorySeparatorChar))
                relativePath = relativePath.Substring(2);
            return relativePath;
        }

        /// <summary>
        /// gets the physical path and returns null
        /// if physical path cannot be read
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetWindowsPhysicalPath(string path)
        {
            // A 255-character buffer; a longer short name is truncated by the first call without
            // being detected.
            var builder = new StringBuilder(255);

            // names with long extension can cause the short name to be actually larger than
            // the long name.
            //get the short name
            GetShortPathName(path, builder, builder.Capacity);

            // The short-name call's result is not checked; on failure the buffer stays empty and
            // the long-name call below receives an empty string.
            path = builder.ToString();

            uint res = GetLongPathName(path, builder, builder.Capacity);

            // A return value smaller than the capacity is the copied length; otherwise it is the
            // required buffer size.
            if (res > 0 && res < builder.Capacity)
            {
                //Success retrieved long file name
                builder[0] = char.ToLower(builder[0]); //you must change 'C' to 'c'
                // The drive letter is lowercased so results compare equal regardless of how the
                // drive was typed.
                return builder.ToString(0, (int)res);
            }

            if (res > 0)
            {
                //Need more capacity in the buffer
                //specified in return value
                builder = new StringBuilder((int)res);

                res = GetLongPathName(path, builder, builder.Capacity);
                builder[0] = char.ToLower(builder[0]); //you must change 'C' to 'c
                return builder.ToString(0, (int)res);
            }

            // Zero from GetLongPathName means the path could not be resolved.
            return null;
        }
    }
}
