/*
 * Closes the generic EnumToResKey base over StatusTypes, forwarding both constructors' arguments
 * to the base unchanged.
 */
using Utils;
using WpfUtil.MarkupExtensions;

namespace selriFen.WPF_VIEW.Helpers
{
    public class StatusTypesEnumToResKey : EnumToResKey<StatusTypes>
    {
        public StatusTypesEnumToResKey()
        {
        }

        public StatusTypesEnumToResKey(string path, string mappingsResource) : base(path, mappingsResource)
        {
        }
    }
}
