/*
 * Marks properties and lets callers test a member for the mark, optionally searching inherited
 * declarations, through Attribute.IsDefined.
 */
using System;
using System.Reflection;

namespace Utils.Reflection
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreDuringRefreshAttribute: Attribute
    {
        public static bool IsDefined(MemberInfo memberInfo, bool inherit)
        {
            return IsDefined(memberInfo, typeof(IgnoreDuringRefreshAttribute), inherit);
        }
    }
}
