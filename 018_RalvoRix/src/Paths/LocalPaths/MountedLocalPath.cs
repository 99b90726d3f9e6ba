using System;
using System.IO;

namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// Local path mounted as a drive (e.g. "C:")
	/// </summary>
	[Serializable]
	public partial class MountedLocalPath : IBardLocalPath
	{
		static MountedLocalPath()
		{
			IBardLocalPath.EnsureStaticInitialized();
		}

		internal MountedLocalPath(string filePath)
		{
			if (filePath == null) throw new ArgumentNullException("filePath");

			if (!Path.IsPathRooted(filePath))
				throw new ArgumentException(String.Format("Path '{0}' must be rooted", filePath));

			// GetPathRoot gives "C:\" for "C:\a\b", so the elements here are {"a","b"}.
			this._pathRoot = Path.GetPathRoot(filePath);

			string pathWithoutRoot = filePath.Substring(_pathRoot.Length);
			string[] pathElements = pathWithoutRoot.Split(IBardLocalPath.DirectorySeparatorChar);
			this._pathElements = ValidatePathElements(pathElements, InvalidChars);
		}

		/// <summary>
		/// Checks whether the path starts with a simple drive letter followed by colon.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		internal static bool ValidateMountRoot(string path)
		{
			string testPath = path;
			// This reads indexes 0 and 1 without a length check, so a string shorter than two
			// characters throws IndexOutOfRangeException instead of returning false.
			if (testPath[0] >= 'a' && testPath[0] <= 'z'
				|| testPath[0] >= 'A' && testPath[0] <= 'Z')
			{
				if (path[1] != ':')
					return false;

				return true;
			}
			return false;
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

			return new MountedLocalPath(parentElements, this._pathRoot);
		}

		public override IBardLocalPath Combine(string childRelativePath)
		{
			return new MountedLocalPath(_pathRoot, _pathElements, childRelativePath);
		}

		public static MountedLocalPath Wrap(string filePath)
		{
			return new MountedLocalPath(filePath);
		}

		public override IBardLocalPath GetRoot()
		{
			return new MountedLocalPath(this._pathRoot, new String[0], string.Empty);
		}

		public string GetDriveLetter()
		{
			// The root text is split on ':', so "C:\" yields "C".
			string[] rootBits = GetRoot().ToString().Split(':');
			return rootBits[0];
		}
	}
}
