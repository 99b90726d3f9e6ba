namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// The other half of MountedLocalPath: the element constructors used by GetParent, Combine and
	/// GetRoot, and the test used by IBardLocalPath.Wrap.
	/// </summary>
	public partial class MountedLocalPath
	{
		internal MountedLocalPath(string[] pathElements, string pathRoot)
			: base(pathElements, pathRoot)
		{
		}

		internal MountedLocalPath(string pathRoot, string[] pathElements, string restOfPath)
			: base(pathRoot, pathElements, restOfPath)
		{
		}

		/// <summary>
		/// A mounted path starts with a drive letter and a colon, e.g. "C:\dir".
		/// </summary>
		public static bool CanWrap(string path)
		{
			return path.Length >= 2 && ValidateMountRoot(path);
		}
	}
}
