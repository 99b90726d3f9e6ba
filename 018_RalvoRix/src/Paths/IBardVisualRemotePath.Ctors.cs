namespace RalvoRix.Paths
{
    /// <summary>
    /// The other half of IBardVisualRemotePath: the empty (top-level) path and the parsing
    /// constructor used by Wrap.
    /// </summary>
    public partial class IBardVisualRemotePath
    {
        public IBardVisualRemotePath()
            : this(new string[0])
        {
        }

        /// <summary>
        /// Parses a full path such as "galraRix://?udir/docs"; the prefix is required.
        /// </summary>
        public IBardVisualRemotePath(string remotePath)
        {
            string[] elements;
            ValidatePathArgument(remotePath, out elements);
            _pathElements = elements;
            Initialize();
        }
    }
}
