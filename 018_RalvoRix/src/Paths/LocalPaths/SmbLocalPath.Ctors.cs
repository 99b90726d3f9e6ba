namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// The other half of SmbLocalPath: the element constructors used by GetParent, Combine and
	/// GetShareName.
	/// </summary>
	public partial class SmbLocalPath
	{
		internal SmbLocalPath(string[] pathElements, string pathRoot)
			: base(pathElements, pathRoot)
		{
		}

		internal SmbLocalPath(string pathRoot, string[] pathElements, string restOfPath)
			: base(pathRoot, pathElements, restOfPath)
		{
		}
	}
}
