using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// Type of filter regarding types of branches that it can be used with
    /// </summary>
    public enum FilterType : byte
    {
        /// <summary>
        /// The sequence that contains this value is invalid and shouldn't be used.
        /// </summary>
        NoFilter = 0,

        /// <summary>
        /// Filter permitting all elements except some.
        /// </summary>
        Deny,

        /// <summary>
        /// Filter permitting some elements and hiding others.
        /// </summary>
        Permit
    }
}
