/*
 * Adds to IRemoteElement a settable date of the last child removal and an optional database id.
 */
using System;

namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    public interface IRemoteFolder : IRemoteElement
    {
        DateTime? LastChildRemovalDate { get; set; }
        long? DatabaseId { get; }
    }
}
