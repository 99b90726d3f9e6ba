namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// The other half of FtpLocalPath: the element constructor used by GetParent and GetRoot, and
	/// Wrap.
	/// </summary>
	public partial class FtpLocalPath
	{
		internal FtpLocalPath(string pathRoot, string[] pathElements)
			: base(pathElements, pathRoot)
		{
		}

		public static FtpLocalPath Wrap(string filePath)
		{
			return new FtpLocalPath(filePath);
		}
	}
}
