/*
 * Declares a generic two-argument callback delegate and the three option value kinds.
 */
using System.Security.Permissions;

namespace NDesk.Options
{
    public delegate void OptionAction<TKey, TValue>(TKey key, TValue value);

    public enum OptionValueType
    {
        None,
        Optional,
        Required,
    }
}
