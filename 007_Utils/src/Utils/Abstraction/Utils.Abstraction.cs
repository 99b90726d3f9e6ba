/*
 * Finds the zero-based index of the first element equal to a value, compared with object.Equals so
 * null matches null, and returns -1 when nothing matches.
 */
using System.Collections.Generic;

namespace Utils.Abstraction
{
    public static class IEnumerableExt
    {
        
        public static int IndexOf<T>(this IEnumerable<T> enumerable, T searchedItem)
        {
            var item = default(T);
            var index = 0;
            
            foreach (var i in enumerable)
            {
                item = i;
				if (object.Equals(item, searchedItem)) return index;	
                index++;
            }
            
            return -1;
        }
    }
}
