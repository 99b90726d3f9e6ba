using System;
using WpfUtil.Collections;
using Utils;

namespace selriFen.WPF_VIEW.Helpers
{
    public class MessageTypeImageMapping : EnumToTextMapping<MessageType>
    {
        public MessageTypeImageMapping() { }

        /// <summary>
        /// Maps a message type to the resource key of its image.
        /// </summary>
        public MessageTypeImageMapping(MessageType key, String path) : base(key, path) { }
    }

    public class MessageTypeImageMappings : EnumToTextMappings<MessageType>
    {
        public MessageTypeImageMappings() { }
    }
}
