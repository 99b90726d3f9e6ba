using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace IBardCore.Communication.Shell
{
    public partial struct PidlData
    {
        public PidlData(ulong id, bool isSpecialItem, string name, ItemType type)
            : this(id, isSpecialItem, name, type, null)
        {
        }

        /// <summary>
        /// A folder of a listing: its internal id and name, special when its descriptor says so.
        /// </summary>
        public PidlData(IDirectory directory, IElementDescriptor descriptor)
            : this(directory.InternalId, descriptor.IsSpecialFolder, directory.Name, ItemType.Folder, descriptor)
        {
        }

        public PidlData(IFile file, IElementDescriptor descriptor)
            : this(file.InternalId, descriptor.IsSpecialFolder, file.Name, ItemType.File, descriptor)
        {
        }
    }
}
