using System.Collections;

namespace Utils
{
    /// <summary>
    /// Equals and GetHashCode for classes that compare by value: Equals handles the reference,
    /// null and type checks and leaves the field comparison to the caller's comparer; GetHashCode
    /// combines the hash codes of the values given.
    /// </summary>
    public static class EqualityHelper<T>
    {
        public delegate bool EqualityHelperComparer<TItem>(TItem left, TItem right);

        /// <summary>
        /// True when <paramref name="obj"/> is <paramref name="self"/>, or is a T that
        /// <paramref name="comparer"/> finds equal to it; false for null and for other types.
        /// </summary>
        public static bool Equals(T self, object obj, EqualityHelperComparer<T> comparer)
        {
            if (ReferenceEquals(self, obj))
                return true;
            if (self == null || !(obj is T))
                return false;
            return comparer(self, (T)obj);
        }

        /// <summary>
        /// Combines the values' hash codes in order. Null counts as 0; a collection (other than a
        /// string) counts by its items, so equal arrays give equal codes.
        /// </summary>
        public static int GetHashCode(params object[] values)
        {
            unchecked
            {
                int hash = 17;
                foreach (object value in values)
                {
                    hash = hash * 31 + HashOf(value);
                }
                return hash;
            }
        }

        private static int HashOf(object value)
        {
            if (value == null)
                return 0;
            IEnumerable items = value as IEnumerable;
            if (items == null || value is string)
                return value.GetHashCode();
            unchecked
            {
                int hash = 19;
                foreach (object item in items)
                {
                    hash = hash * 31 + HashOf(item);
                }
                return hash;
            }
        }
    }
}
