using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace RalvoRix.Paths
{
    /// <summary>
    /// Ancestor, Equal and Descendant are separate bits, so they can be ORed. Unrelated and None
    /// are both 0.
    /// </summary>
    public enum Ancestry { Ancestor = 0x01, Equal = 0x02, Descendant = 0x04, Unrelated = 0x00, None = 0x00 }

    /// <summary>
    /// Virtual remote path: the path of a VFS item in the right-hand part of the iBard interface
    /// </summary>
    [Serializable]
    public partial class IBardVisualRemotePath : IBardPath, IEquatable<IBardVisualRemotePath>
    {
        public const char DirectorySeparatorChar = '/';

        /// <summary>
        /// Character prefix denoting special items or categories, such as User dir, Favorites, etc.
        /// </summary>
        public const char SpecialDirectoryPrefix = '?';

        /// <summary>
        /// Specifically denotes the User (personalized) directory.
        /// </summary>
        public const string SpecialUserDir = "udir";

        /// <summary>
        /// A first segment equal to this is left unchanged by Initialize even though it lacks the
        /// '?' prefix.
        /// </summary>
        private const string SpecialAppDataDir = "AppData";

        /// <summary>
        /// Full galraRix URL scheme prefix.
        /// </summary>
        public const string SchemePrefix = "galraRix:";

        /// <summary>
        /// IsValid requires FullPath to be strictly shorter than this. IsRemotePathPartValid still
        /// accepts a single name of exactly this length.
        /// </summary>
        public const int MaxPathLength = 256;

        /// <summary>
        /// Full prefix for iBard remote paths
        /// </summary>
        public static readonly string FullPrefix = SchemePrefix + DirectorySeparatorChar + DirectorySeparatorChar;

        /// <summary>
        /// Short prefix for stuff
        /// </summary>
        public static readonly string ShortPrefix = String.Concat(DirectorySeparatorChar, DirectorySeparatorChar);

        /// <summary>
        /// All path parts of a Local Path
        /// </summary>
        public string[] Elements
        {
            get
            {
                // Returns the backing array itself, not a copy, so changing an entry changes this
                // instance's segments.
                return this._pathElements;
            }
        }

        public string this[int idx]
        {
            get
            {
                // Throws IndexOutOfRangeException when idx is outside 0..Elements.Length-1.
                return this._pathElements[idx];
            }
        }

        public string ProjectionPath
        {
            get
            {
                return FullPath;
            }
        }

        /// <summary>
        /// Passed to ValidatePathElements by the array constructor and by ValidatePathArgument.
        /// </summary>
        public static readonly char[] InvalidChars = { '|', '\\' };

        /// <summary>
        /// Segments are validated first, then Initialize rewrites the first one. For example,
        /// {"home","docs"} becomes {"?udir","docs"}, while {"?fav","x"} is kept.
        /// </summary>
        public IBardVisualRemotePath(string[] pathElements)
        {
            _pathElements = IBardPath.ValidatePathElements(pathElements, InvalidChars);
            // Must run after validation, because it reads and writes the validated _pathElements.
            Initialize();
        }

        public bool IsValid()
        {
            return FullPath.Length < MaxPathLength;
        }

        /// <summary>
        /// Checks one segment at a time. It rejects any character from
        /// Path.GetInvalidFileNameChars, any name over MaxPathLength and any name that is empty or
        /// only whitespace. A null name throws NullReferenceException at the first Contains.
        /// </summary>
        public static bool IsRemotePathPartValid(string name)
        {
            char[] illegalcharacter = Path.GetInvalidFileNameChars();
            foreach (char item in illegalcharacter)
            {
                if (name.Contains(item.ToString()))
                {
                    return false;
                }
            }

            if (name.Length > MaxPathLength)
            {
                return false;
            }

            // This runs after the other checks, so "   " passes them and is rejected only here.
            if (String.IsNullOrEmpty(name.Trim()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same parse as the string-based validation, turns any exception into false and
        /// discards the parsed segments.
        /// </summary>
        public static bool IsRemotePathValid(string path)
        {
            try
            {
                string[] elements;
                ValidatePathArgument(path, out elements);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static void ValidatePathArgument(string fullPath, out string[] elements)
        {
            if (fullPath == null)
            {
                throw new ArgumentNullException("remotePath");
            }
            fullPath = fullPath.Trim();
            // IndexOf must return exactly 0, so the prefix has to start the trimmed string.
            if (fullPath.IndexOf(FullPrefix, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                throw new ArgumentException(String.Format("Path must start with {0}", FullPrefix));
            }

            String pathWithoutPrefix = fullPath.Substring(FullPrefix.Length);
            elements = pathWithoutPrefix.Split(new Char[] { DirectorySeparatorChar });
            elements = ValidatePathElements(elements, InvalidChars);
        }

        /// <summary>
        /// Transforms the first element into the user directory segment, unless it is a special path segment.
        /// </summary>
        private void Initialize()
        {
            const char specialPrefix = SpecialDirectoryPrefix;
            // An empty array is left as it is. Otherwise the first segment is replaced unless it
            // starts with '?' or equals "AppData".
            if (_pathElements.Length > 0
                && !_pathElements[0].StartsWith(specialPrefix.ToString()) // already in iBard 2.x mode
                && _pathElements[0] != SpecialAppDataDir)                 // shouldn't happen - unwrapped special 2.x path
            {
                _pathElements[0] = specialPrefix + SpecialUserDir;
            }
        }

        protected string[] RawCombine(string restOfPath)
        {
            // Only builds the raw array. Combine and CombineSpecial pass it to the constructor, so
            // validation and the "?udir" rewrite run again.
            return CombineElements(this._pathElements, restOfPath, DirectorySeparatorChar);
        }

        public static IBardVisualRemotePath Wrap(string remotePath)
        {
            return new IBardVisualRemotePath(remotePath);
        }

        /// <summary>
        /// Creates a new remote path object by truncating the last segment to determine the parent item's remote path.
        /// </summary>
        /// <returns>an instance of remote path type, or <c>null</c> if this instance is already a top-level path</returns>
        public IBardVisualRemotePath GetParent()
        {
            // Null means there is no parent, and the caller receives null.
            string[] parentElements = GetParentPathElements();

            if (parentElements == null)
                return null;

            return new IBardVisualRemotePath(parentElements);
        }

        public IBardVisualRemotePath Combine(string childRelativePath)
        {
            return new IBardVisualRemotePath(RawCombine(childRelativePath));
        }

        public IBardVisualRemotePath CombineSpecial(ulong specialId)
        {
            // X8 pads to at least eight uppercase hex digits: 255 becomes "?000000FF". Values
            // above 0xFFFFFFFF produce more digits.
            return Combine(String.Format("{0}{1:X8}", SpecialDirectoryPrefix, specialId));
        }

        public IBardVisualRemotePath CombineSpecial(string specialString)
        {
            // Prefixes '?' to the given text, so "fav" becomes the segment "?fav".
            return new IBardVisualRemotePath(RawCombine(
                String.Format("{0}{1}", SpecialDirectoryPrefix, specialString)));
        }

        public bool IsAncestorOf(IBardVisualRemotePath supposedChildPath)
        {
            return this.GetRelationTo(supposedChildPath) == Ancestry.Ancestor;
        }

        /// <summary>
        /// Compares only the first min(count) segments, ignoring case, then decides by length. For
        /// example, {"?udir","a"} against {"?udir","A","b"} matches on two segments; 2 &lt; 3, so
        /// the result is Ancestor. A null argument throws.
        /// </summary>
        public Ancestry GetRelationTo(IBardVisualRemotePath other)
        {
            if (other == null) throw new ArgumentNullException("other");

            int myCount = _pathElements.Length;
            int otherCount = other._pathElements.Length;

            int checkCount = Math.Min(myCount, otherCount);
            if (!CompareElements(other._pathElements, checkCount, true))
            {
                return Ancestry.Unrelated;
            }

            if (myCount == otherCount)
            {
                return Ancestry.Equal;
            }

            if (myCount < otherCount)
            {
                return Ancestry.Ancestor;
            }

            // Debug.Assert is checked only in debug builds.
            Debug.Assert(myCount > otherCount);
            return Ancestry.Descendant;
        }

        /// <summary>
        /// The relation flags can be combined, for example Ancestor | Equal. Passing Unrelated or
        /// None always gives false, because ANDing with 0 is 0.
        /// </summary>
        public bool IsInRelationTo(IBardVisualRemotePath other, Ancestry relation)
        {
            return (this.GetRelationTo(other) & relation) != 0;
        }

        /// <summary>
        /// Determines equality with another item of the same type. Type: type of this object determines equality.
        /// </summary>
        /// <param name="other">an item to compare; must be not null and be of the same type</param>
        /// <returns>true if other object is equal in type and path elements</returns>
        public bool Equals(IBardVisualRemotePath other)
        {
            if (Object.ReferenceEquals(other, null)) return false;
            if (Object.ReferenceEquals(other, this)) return true; // same instance

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance.
            if (this.GetType() != other.GetType()) return false;

            // prefixMatch false also requires the other path to have the same segment count.
            return CompareElements(other._pathElements, this._pathElements.Length, false);
        }

        /// <summary>
        /// Throws if checkCount exceeds this path's length. Returns false if the other path is
        /// shorter than checkCount, or, without prefixMatch, if its length differs. String.Compare
        /// with ignoreCase true uses the current culture.
        /// </summary>
        private bool CompareElements(string[] otherElements, int checkCount, bool prefixMatch)
        {
            if (this._pathElements.Length < checkCount)
                throw new IndexOutOfRangeException("checkCount");

            if (otherElements.Length < checkCount)
                return false;

            if (!prefixMatch && otherElements.Length != checkCount)
                return false;

            for (int i = 0; i < checkCount; i++)
            {
                if (String.Compare(this._pathElements[i], otherElements[i], true) != 0)
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Case-insensitive hash, so we can compare to Full Path property, always ToLower'ed.
            return FullPath.ToLower().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The as cast gives null for any other type, and Equals(null) returns false.
            return Equals(obj as IBardVisualRemotePath);
        }


        public static bool operator ==(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            // Two nulls are equal; a null and a non-null are not.
            if (Object.ReferenceEquals(p1, null))
                return Object.ReferenceEquals(p2, null);
            else
                return p1.Equals(p2);
        }

        public static bool operator !=(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            return !(p1 == p2);
        }

        public static bool operator >(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            return p1 != p2 && p2.IsAncestorOf(p1);
        }

        public static bool operator >=(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            return p1 == p2 || p2.IsAncestorOf(p1);
        }

        public static bool operator <(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            // Defined as the negation of >=, and <= below as the negation of >.
            return !(p1 >= p2);
        }

        public static bool operator <=(IBardVisualRemotePath p1, IBardVisualRemotePath p2)
        {
            return !(p1 > p2);
        }

        #region IBardPath

        protected override string BuildFullPath()
        {
            string elementsPath = String.Join(DirectorySeparatorChar.ToString(), _pathElements);
            return FullPrefix + elementsPath;
        }

        #endregion

        public bool IsSpecialSegment(int idx)
        {
            const char specialPrefix = SpecialDirectoryPrefix;
            // Throws IndexOutOfRangeException for an index out of range.
            return _pathElements[idx].StartsWith(specialPrefix.ToString());
        }

        public string GetSpecialName(int idx)
        {
            if (!IsSpecialSegment(idx)) throw new InvalidOperationException("Not a special segment");
            // Drops the single '?' character: "?udir" gives "udir".
            return _pathElements[idx].Substring(1);
        }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
