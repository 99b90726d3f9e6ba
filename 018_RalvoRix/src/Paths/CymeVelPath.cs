/*
 * Shared base for path types: it holds the element array and a cached full-path string. Its
 * helpers let subclasses split, combine and validate elements, and rebuild a path from a prefix of
 * them. FullPath is built once through the subclass's BuildFullPath and then cached, so the
 * elements are expected to stay unchanged after the first read.
 */
using System;
using System.Collections.Generic;

namespace RalvoRix.Paths
{
    [Serializable]
    public abstract class IBardPath
    {
        #region fields

        protected string[] _pathElements;
        protected string _fullPathString;

        #endregion

        #region methods

        protected abstract string BuildFullPath();

        #endregion

        #region properties
        /// <summary>
        /// Returns the internal array itself, whereas Split returns a copy.
        /// </summary>
        public string[] PathElements
        {
            get { return this._pathElements; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Checks each element for invalid characters and throws on an empty element unless it is
        /// first or last; the non-empty elements that remain are interned. Example: ["", "a", "b",
        /// ""] becomes ["a", "b"], while ["a", "", "b"] throws at position 1.
        /// </summary>
        protected static string[] ValidatePathElements(string[] elements, char[] invalidPathChars)
        {
            List<string> validatedElements = new List<string>();

            for (int i = 0; i < elements.Length; i++)
            {
                VerifyValidChars(elements[i], invalidPathChars);

                // There cannot be empty path elements.
                const int i_MUST_BE_THE_FIRST_AS_ROOT = 0;
                if (i < (elements.Length - 1) && i != i_MUST_BE_THE_FIRST_AS_ROOT && String.IsNullOrEmpty(elements[i]))
                {
                    throw new ArgumentException("Can not have empty path element at position " + i.ToString() + ": " +
                                                String.Join("\\", elements));
                }

                if (!String.IsNullOrEmpty(elements[i]))
                {
                    validatedElements.Add(String.Intern(elements[i]));} //limit the amounf of copies of equal strings in memory
            }

            return validatedElements.ToArray();
        }

        /// <summary>
        /// Example: existing ["a"] with rest "b\c" gives ["a", "b", "c"]; an empty rest adds one
        /// empty string, which ValidatePathElements later drops as the last element.
        /// </summary>
        protected string[] CombineElements(string[] existingElements, string restOfPath, char directorySeparator)
        {
            string[] newElements = restOfPath.Split(new char[] { directorySeparator });

            string[] elements = new string[existingElements.Length + newElements.Length];
            existingElements.CopyTo(elements, 0);
            newElements.CopyTo(elements, existingElements.Length);

            return elements;
        }

        private static void VerifyValidChars(string element, char[] pathInvalidChars)
        {
            // Path.GetInvalidPathChars() contains ":" as the 2nd value.
            // - Drive letters were removed, so now it contains 'null' at index 2
            // Since ":" can't exist anywhere else in the path, we need to eliminate that from the invalidPathChars
            const Int32 COLON_CHAR_INDEX_AFTER_DRIVE_LETTER_EXTRACTED = 0;
            // IndexOfAny returns -1 when no listed character occurs, so a match at any index
            // throws.
            if (element.IndexOfAny(pathInvalidChars) >= COLON_CHAR_INDEX_AFTER_DRIVE_LETTER_EXTRACTED)
            {
                throw new ArgumentException(
                    "CymeVel doesn't allow the (unknownmachine) machine name to contain invalid characters");
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when there are no elements, and otherwise every
        /// element but the last.
        /// </summary>
        protected string[] GetParentPathElements()
        {
            if (this._pathElements.Length < 1)
            {
                return null;
            }
            string[] parentPathElements = new string[this._pathElements.Length - 1];
            Array.Copy(this._pathElements, parentPathElements, this._pathElements.Length - 1);
            return parentPathElements;
        }

        /// <summary>
        /// Returns the root plus the first amountOfElements elements joined by the separator; 0
        /// yields just the root, and values outside 0 to the element count throw
        /// IndexOutOfRangeException.
        /// </summary>
        protected string BuildPath(int amountOfElements, string pathRoot, char directorySeparator)
        {
            if (amountOfElements < 0 || amountOfElements > this._pathElements.Length) throw new IndexOutOfRangeException(string.Format("Attempt to build the path with amount of elements {0} that is larger then the path element amount {1}.", amountOfElements, this._pathElements.Length));
            return pathRoot +  string.Join(directorySeparator.ToString(), this._pathElements, 0, amountOfElements);
        }

        /// <summary>
        /// Returns a copy, so callers can change the result without altering this path.
        /// </summary>
        public string[] Split()
        {
            string[] elementsCopy = new string[this._pathElements.Length];
            this._pathElements.CopyTo(elementsCopy, 0);
            return elementsCopy;
        }

        public string GetFileName()
        {
            if (this._pathElements.Length > 0)
            {
                return this._pathElements[this._pathElements.Length - 1];
            }
            else
                return null;
        }

        #endregion

        #region accessors
        /// <summary>
        /// Filled on the first read and never reset.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (_fullPathString == null)
                {
                    _fullPathString = BuildFullPath();
                }
                return _fullPathString;
            }

        }
        #endregion
    }
}
