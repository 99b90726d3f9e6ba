/*
 * Defines one StatusTypes-to-path mapping entry, whose keyed constructor hands both values to the
 * base, and a collection type for such entries.
 */
using System;
using WpfUtil.Collections;
using Utils;

namespace selriFen.WPF_VIEW.Helpers
{
    public class StatusTypeImageMapping : EnumToTextMapping<StatusTypes>
    {
        public StatusTypeImageMapping() { }

        public StatusTypeImageMapping(StatusTypes key, String path) : base(key, path) { }
    }

    public class StatusTypeImageMappings : EnumToTextMappings<StatusTypes>
    {
        public StatusTypeImageMappings() { }        
    }
}
