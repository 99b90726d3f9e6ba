/*
 * Holds an item's id, name, item type, special-item flag and element descriptor; the properties
 * have private setters, so only the struct's own code can set them.
 */
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace IBardCore.Communication.Shell
{
    public partial struct PidlData
    {
        /// <summary>
        /// Calling this() first zero-initialises the struct, which C# requires before a struct
        /// constructor may assign auto-implemented properties.
        /// </summary>
        PidlData(ulong id, bool isSpecialItem, string name, ItemType type, IElementDescriptor descr)
            : this()
        {
            Id = id;
            IsSpecialItem = isSpecialItem;
            Name = name;
            ElementType = type;
            Descriptor = descr;
        }

        public ulong Id { get; private set; }
        public bool IsSpecialItem { get; private set; }
        public string Name { get; private set; }
        public ItemType ElementType { get; private set; }
        public IElementDescriptor Descriptor { get; private set; }

        static bool HasChildren(IDirectory dir)
        {
			return false;
        }
    }
}
