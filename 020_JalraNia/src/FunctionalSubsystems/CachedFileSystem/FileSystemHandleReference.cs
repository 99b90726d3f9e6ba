using System;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    /// <summary>
    /// The client's reference to a file system handle: the window component and the internal
    /// component that the shell sends, plus the flag of a temporary reference made by the agent.
    /// </summary>
    [Serializable]
    public class FileSystemHandleReference : IFileSystemHandleReference
    {
        public FileSystemHandleReference(uint windowComponent, uint internalComponent)
        {
            WindowComponent = windowComponent;
            InternalComponent = internalComponent;
        }

        public uint WindowComponent { get; set; }

        public uint InternalComponent { get; set; }

        public bool AgentTemporaryReference { get; set; }

        /// <summary>
        /// A reference that the agent uses for one request only.
        /// </summary>
        public static FileSystemHandleReference ObtainTemporaryReference()
        {
            return new FileSystemHandleReference(0, 0) { AgentTemporaryReference = true };
        }

        public bool Equals(IFileSystemHandleReference other)
        {
            return other != null
                && other.WindowComponent == WindowComponent
                && other.InternalComponent == InternalComponent
                && other.AgentTemporaryReference == AgentTemporaryReference;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IFileSystemHandleReference);
        }

        public override int GetHashCode()
        {
            return (int)(WindowComponent * 397 ^ InternalComponent) ^ (AgentTemporaryReference ? 1 : 0);
        }
    }
}
