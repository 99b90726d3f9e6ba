using System.Collections.ObjectModel;
using System.Linq;

namespace WpfUtil.Collections
{
    /// <summary>
    /// One enum value and the text (for example a resource key) it stands for.
    /// </summary>
    public class EnumToTextMapping<TEnum>
    {
        public EnumToTextMapping()
        {
        }

        public EnumToTextMapping(TEnum key, string text)
        {
            Key = key;
            Text = text;
        }

        public TEnum Key { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// The texts of the values of an enum (made in code or XAML).
    /// </summary>
    public class EnumToTextMappings<TEnum> : Collection<EnumToTextMapping<TEnum>>
    {
        /// <summary>The text mapped to the value, or null when none is.</summary>
        public string GetText(TEnum key)
        {
            return this.FirstOrDefault(m => Equals(m.Key, key))?.Text;
        }
    }
}
