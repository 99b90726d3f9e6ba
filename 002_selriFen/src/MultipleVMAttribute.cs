/*
 * A marker attribute for classes; IsDefined<T> reports whether type T carries it.
 */
using System;

namespace selriFen
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MultipleVMAttribute : Attribute
    {
        public static bool IsDefined<T>(bool inherit)
        {
            return IsDefined(typeof(T), typeof(MultipleVMAttribute), inherit);
        }
    }
}
