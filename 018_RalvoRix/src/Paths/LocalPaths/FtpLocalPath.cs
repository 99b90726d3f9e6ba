using System;
using System.IO;
using System.Linq;
using System.Text;

namespace RalvoRix.Paths.LocalPaths
{
	/// <summary>
	/// URL path on FTP server.
	/// </summary>
	[Serializable]
	public partial class FtpLocalPath : IBardLocalPath
	{
		public const string FtpPrefix = "ftp://";
		private const char FtpSeparator = '/';

		static FtpLocalPath()
		{
			// Runs the base type's static setup before this type is first used.
			IBardLocalPath.EnsureStaticInitialized();
		}

        /// <summary>
        /// internal c-tor for testing
        /// </summary>
        /// <param name="filePath">anything; not checked</param>
		internal FtpLocalPath(string filePath)
		{
			if (filePath == null) throw new ArgumentNullException("filePath");

			// Removes the first six characters without checking them; CanWrap is where the prefix
			// is tested. Input shorter than six characters throws ArgumentOutOfRangeException.
			string pathWithoutPrefix = filePath.Substring(FtpPrefix.Length);

			string[] pathElementsOrig = pathWithoutPrefix.Split(FtpSeparator);

            string[] pathElements = ValidatePathElements(pathElementsOrig, InvalidChars);

			// Split always returns at least one entry, so this fires only if validation returns an
			// empty array.
			if (pathElements.Length == 0)
				throw new ArgumentException("Path must not be empty");

			this._pathRoot = FtpPrefix;
			this._pathElements = new string[pathElements.Length];
			Array.Copy(pathElements, 0, this._pathElements, 0, pathElements.Length);
		}

		internal FtpLocalPath(string pathRoot, string[] pathElements, string restOfPath)
		{
			// The root is taken as given, without checking.
			this._pathRoot = pathRoot;
			// combine the two paths and re-validate
            string[] combinedPathElements = CombineElements(pathElements, restOfPath, FtpSeparator);

            this._pathElements = IBardPath.ValidatePathElements(combinedPathElements, InvalidChars);
		}

        public static bool CanWrap(string path)
        {
            return path.StartsWith(FtpPrefix);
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

			return new FtpLocalPath(this._pathRoot, parentElements);
		}

		public override IBardLocalPath Combine(string childRelativePath)
		{
			return new FtpLocalPath(this._pathRoot, this._pathElements, childRelativePath);
		}

		protected override string BuildFullPath()
		{
            StringBuilder fullPath = new StringBuilder();
            fullPath.Append(this._pathRoot);
            fullPath.Append(String.Join(FtpSeparator + String.Empty, this._pathElements));
            return fullPath.ToString();
		}

		public override IBardLocalPath GetRoot()
		{
			return new FtpLocalPath(this._pathRoot, new string[0]);
		}
	}
}
