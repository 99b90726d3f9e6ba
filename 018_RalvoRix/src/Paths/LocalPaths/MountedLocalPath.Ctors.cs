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
		/// A mounted path starts with a drive letter and a colon, e.g. "C:\dir". Where the separator is
		/// '/' (Mono on Unix), a rooted path starting with it, e.g. "/tmp/dir", is one too (root "/").
		/// </summary>
		public static bool CanWrap(string path)
		{
			return path.Length >= 2 && ValidateMountRoot(path)
				|| DirectorySeparatorChar == '/' && path.Length > 0 && path[0] == '/' && System.IO.Path.IsPathRooted(path);
		}
	}
}
