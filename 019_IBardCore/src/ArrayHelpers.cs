/*
 * Two array checks that both throw ArgumentNullException for a null array: one returns the first
 * element, or the type's default when the array is empty, and the other reports whether the array
 * has any elements.
 */
using System;

static class ArrayHelpers {
    internal static T FirstOrDefaultElement<T>(T[] items) {
        if (items == null) {
            throw new ArgumentNullException();
        }
        if (items.Length > 0) {
            return items[0];
        } else {
            return default(T);
        }
    }
    
    internal static bool HasElements<T>(T[] items) {
        if (items == null) {
            throw new ArgumentNullException();
        }
        return items.Length > 0;
    }
}
