using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;

namespace JalraNia
{
    /// <summary>
    /// Describes client-side identification of a resource in Personal iBard.
    /// </summary>
    public interface IFileSystemHandleReference : IEquatable<IFileSystemHandleReference> {
        /// <summary>
        /// Serves for client-side file system cache synchronization.
        /// </summary>
        /// <value>Valid value is either <c>0</c> or a number of an existing component (ie. <c>1</c>).</value>
        /// <remarks>Warning! Multiple references having the same <see cref="WindowComponent" />, but differing
        /// in some other field (let us call them "chained"), behave just like a one entity.
        /// When performing operations pointed at a window file system handle referred with this component,
        /// client file system cache will send synchronization events as if all other chained references were equal to this one.
        /// The same rule works for background file system handles referred with <see cref="InternalComponent" /> and being chained.
        /// The only field, differing two chained references, may be <see cref="AgentTemporaryReference" />.</remarks>
        uint WindowComponent { get; set; }
        /// <summary>
        /// <para>Serves for entirely free synchronization among file system elements.</para>
        /// <para>IBard Client always sets this component to <c>0</c>.</para>
        /// </summary>
        uint InternalComponent { get; set; }
        /// <summary>
        /// <para>Client-side startup behavior.</para>
        /// <para>IBard Client always sets this flag to <code>false</code>.</para>
        /// </summary>
        bool AgentTemporaryReference { get; set; }
    }
}
