/*
 * Abstract base for local path kinds, made of a root string plus validated elements, with a Wrap
 * factory that picks the concrete subclass from the text. Equality, ancestry and hashing compare
 * roots and elements ignoring case. FullPath is the root followed by the elements joined with the
 * platform separator. Subclasses supply the parent, combine and root operations.
 */
using System;
using System.IO;
using RalvoRix.Paths.LocalPaths;
using Utils;

namespace RalvoRix.Paths
{
    [Serializable]
    public abstract class IBardLocalPath : IBardPath, IEquatable<IBardLocalPath>
    {
        /// <summary>
        /// Filled by EnsureStaticInitialized with the characters 0 to 31 plus '"', '&lt;', '&gt;'
        /// and '|'; ValidatePathElements rejects any element containing one of them.
        /// </summary>
        protected static char[] InvalidChars;

        protected string _pathRoot;

        protected IBardLocalPath()
        {
        }

        /// <summary>
        /// This overload stores restOfPath as the root and keeps the element array as given,
        /// without splitting or validation.
        /// </summary>
        internal IBardLocalPath(string[] existingPath, string restOfPath)
        {
            _pathRoot = restOfPath;
            _pathElements = existingPath;
        }

        /// <summary>
        /// Splits restOfPath on DirectorySeparatorChar, appends the pieces to the existing
        /// elements, then validates them and drops empty entries; a null root throws
        /// ArgumentException.
        /// </summary>
        internal IBardLocalPath(string pathRoot, string[] existingElements, string restOfPath)
        {
            if (pathRoot == null)
            {
                throw new ArgumentException("Class name must have a name attached.");
            }

            _pathRoot = pathRoot;
            string[] elements = CombineElements(existingElements, restOfPath, DirectorySeparatorChar);
            _pathElements = ValidatePathElements(elements, InvalidChars);
        }

        public static readonly string TemporaryFileExtension = ".ibf";

        static IBardLocalPath()
        {
            EnsureStaticInitialized();
        }

        internal static void EnsureStaticInitialized()
        {
            // Indexes 0 to 31 hold the control characters and 32 to 35 the four punctuation marks;
            // calling this again rebuilds the same array.
            InvalidChars = new char[36];
            for (int i = 0; i < 32; i++)
            {
                InvalidChars[i] = (char) i;
            }
            
            InvalidChars[32] = '"';
            InvalidChars[33] = '<';
            InvalidChars[34] = '>';
            InvalidChars[35] = '|';
        }

        public static readonly char DirectorySeparatorChar = Path.DirectorySeparatorChar;

        /// <summary>
        /// Handles null on either side: two nulls are equal, a null and a non-null are not, and
        /// otherwise it defers to Equals(IBardLocalPath).
        /// </summary>
        public static bool operator ==(IBardLocalPath p1, IBardLocalPath p2)
        {
            if (!ReferenceEquals(p1, null))
            {
                return p1.Equals(p2);
            }
            else
            {
                if (ReferenceEquals(p2, null))
                    return true;
                else
                    return false;
            }
                
        }

        public static bool operator !=(IBardLocalPath p1, IBardLocalPath p2)
        {
            return !(p1 == p2);
        }

        /// <summary>
        /// Trims the input and asks each subclass's CanWrap in a fixed order; the first one that
        /// accepts builds the path, and if none accepts an ArgumentException is thrown. Any
        /// failure, including a NullReferenceException for null input, is logged with the path and
        /// rethrown.
        /// </summary>
        public static IBardLocalPath Wrap(string localPath)
        {
            IBardLocalPath resultingLocalPath;

            try
            {
                //we trim each localpath given
                string trimmedLocalPath = localPath.Trim();
                localPath = trimmedLocalPath;

                //mounted is checked first as itt's an extension of the smb, and therfor
                if (MountedLocalPath.CanWrap(localPath))
                {
                    resultingLocalPath = new MountedLocalPath(localPath);
                }
                else if (SmbLocalPath.CanWrap(localPath))
                {
                    resultingLocalPath = new SmbLocalPath(localPath);
                }
                else if (FtpLocalPath.CanWrap(localPath))
                {
                    resultingLocalPath = new FtpLocalPath(localPath);
                }
                else
                {
                    throw new ArgumentException("invalid path, can't wrap");
                }
            }
            catch
            {
                Logger.WriteText(String.Format("Failed to wrap local path {0}", localPath));
                throw;
            }

            return resultingLocalPath;
        }

        /// <summary>
        /// Requires the same root ignoring case and strictly more elements in the child, then
        /// matches this path's elements against the child's leading ones ignoring case. Example:
        /// F:\a is an ancestor of F:\a\b, but not of F:\a or F:\ab. Unlike Equals, it does not
        /// compare concrete types.
        /// </summary>
        public bool IsAncestorOf(IBardLocalPath supposedChildPath)
        {
            if (!this._pathRoot.Equals(supposedChildPath._pathRoot, StringComparison.CurrentCultureIgnoreCase)) return false;

            string[] childElements = supposedChildPath.Split();
            if (this._pathElements.Length >= childElements.Length) return false;
            return IsArryStartsWith(childElements, this._pathElements.Length, true);
        }

        /// <summary>
        /// A path counts as its own ancestor here and gives an empty array; any other non-ancestor
        /// throws InvalidOperationException. Example: F:\a\b\c below F:\a gives ["b", "c"].
        /// </summary>
        public string[] GetSegmentsBelowAncestor(IBardLocalPath ancestorPath)
        {
            if (ancestorPath == null) throw new ArgumentNullException("ancestorPath");
            if (ancestorPath != this && !ancestorPath.IsAncestorOf(this))
                throw new InvalidOperationException();

            string[] segments = new string[_pathElements.Length - ancestorPath._pathElements.Length];
            Array.Copy(_pathElements, ancestorPath._pathElements.Length, segments, 0, segments.Length);


            return segments;
        }

        /// <summary>
        /// Two paths are equal when they have the same concrete type, the same root ignoring case,
        /// and the same number of elements matching pairwise ignoring case.
        /// </summary>
        public bool Equals(IBardLocalPath other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (this.GetType() != other.GetType()) return false;
            if (!this._pathRoot.Equals(other._pathRoot, StringComparison.CurrentCultureIgnoreCase)) return false;

            return IsArryStartsWith(other._pathElements, this._pathElements.Length, false);
        }

        /// <summary>
        /// Sums the hashes of the lower-cased elements, so paths that Equals treats as equal get
        /// the same hash; neither the root nor the element order affects the value.
        /// </summary>
        public override int GetHashCode()
        {
            int sum = 0;
            foreach (var pathElement in _pathElements) { sum += pathElement.ToLower().GetHashCode(); }
            return sum;
        }

        /// <summary>
        /// Compares the first amountOfElementsCheckToEqual elements of this path and superarry
        /// ignoring case; with allowSubpath false, superarry must have exactly that many elements.
        /// Both callers pass this path's own element count.
        /// </summary>
        private bool IsArryStartsWith(string[] superarry, int amountOfElementsCheckToEqual, bool allowSubpath)
        {
            if (this._pathElements.Length < amountOfElementsCheckToEqual) throw new IndexOutOfRangeException("amountOfElementsCheckToEqual is larger than this._pathElements length. " +
                                                                                                           "amountOfElementsCheckToEqual param shouldn't be bigger then current path element amount.");
            if (superarry.Length < amountOfElementsCheckToEqual) return false;
            if (!allowSubpath && superarry.Length != amountOfElementsCheckToEqual) return false;

            for (int i = 0; i < amountOfElementsCheckToEqual; i++)
            {
                if (string.Compare(this._pathElements[i], superarry[i], true) != 0) return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IBardLocalPath);
        }

        public override string ToString()
        {
            return this.FullPath;
        }

        /// <summary>
        /// No separator is added after the root or at the end, so the root must carry its own
        /// separator: root "F:\" with ["test"] gives "F:\test".
        /// </summary>
        protected override string BuildFullPath()
        {
            string joinedListWithoutRoot = string.Join(DirectorySeparatorChar.ToString(), _pathElements);
            return this._pathRoot + joinedListWithoutRoot;
        }

        /// <summary>
        /// Path.GetExtension returns null for a root's null file name and an empty string for a
        /// name with no dot.
        /// </summary>
        public string GetExtension()
        {
            return Path.GetExtension(GetFileName());
        }

        public abstract IBardLocalPath GetParent();

        public abstract IBardLocalPath Combine(string childRelativePath);

        public abstract IBardLocalPath GetRoot();
    }
}
