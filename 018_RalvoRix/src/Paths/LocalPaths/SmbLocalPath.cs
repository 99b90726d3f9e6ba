using System;
using System.IO;

namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// (possibly UNC) SMB path.
	/// </summary>
	[Serializable]
	public partial class SmbLocalPath : IBardLocalPath
	{
		public const string SmbPrefix = @"\\";

		static SmbLocalPath()
		{
			IBardLocalPath.EnsureStaticInitialized();
		}

        /// <summary>
        /// internal c-tor for testing
        /// </summary>
        /// <param name="filePath">anything, must be rooted</param>
		internal SmbLocalPath(string filePath)
		{
			if (filePath == null) throw new ArgumentNullException("filePath");

			if (!Path.IsPathRooted(filePath))
				throw new ArgumentException(String.Format("Path '{0}' must be rooted", filePath));

			// The first two characters are dropped on the assumption that they are the "\\"
			// prefix; they are not checked here.
			string pathWithoutPrefix = filePath.Substring(2);

			string[] pathElementsOrig = pathWithoutPrefix.Split(IBardLocalPath.DirectorySeparatorChar);

			string[] pathElements = ValidatePathElements(pathElementsOrig, InvalidChars);

			// The host name moves into the root, so for "\\srv\share\dir" the root is "\\srv\" and
			// the elements are {share, dir}.
			this._pathRoot = IBardLocalPath.DirectorySeparatorChar + "" + IBardLocalPath.DirectorySeparatorChar + "" + pathElements[0] + "" + IBardLocalPath.DirectorySeparatorChar;
			// root: host name (1st element); the remaining elements are copied as the path
			this._pathElements = new string[pathElements.Length - 1];
			// A path that is only "\\" still has at least one element after the split, so the
			// element array of length Length-1 never goes negative here.
			Array.Copy(pathElements, 1, this._pathElements, 0, this._pathElements.Length);
		}

        public static bool CanWrap(string rawPath)
        {
            if (!rawPath.StartsWith(SmbPrefix))
            {
                return false;
            }

            // This reads index 2, so a bare "\\" throws. Paths like "\\?\..." use the
            // extended-length form and are not treated as shares.
            if (rawPath[2] == '?')
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Creates a new local path object by truncating the last segment to determine the parent item's path.
		/// </summary>
		/// <returns></returns>
		public override IBardLocalPath GetParent()
		{
			string[] parentElements = GetParentPathElements();

            if (parentElements == null)
                return null;

			return new SmbLocalPath(parentElements, this._pathRoot);
		}

		public override IBardLocalPath Combine(string childRelativePath)
		{
			return new SmbLocalPath(_pathRoot, _pathElements, childRelativePath);
		}

		public SmbLocalPath GetShareName()
		{
			if (PathElements.Length > 0)
			{
				// The share is the first element below the host root; a path with no elements has
				// no share.
				return new SmbLocalPath(new string[] { PathElements[0] }, this._pathRoot);
			}
			return null;
		}

		public static SmbLocalPath Wrap(string path)
		{
			return new SmbLocalPath(path);
		}

		public override IBardLocalPath GetRoot()
		{
			// The root text itself, e.g. "\\srv\", is parsed again, which produces a path with the
			// same root and no elements.
			return new SmbLocalPath(this._pathRoot);
		}

	}
}
