/*
 * Parameters of an outside share of one file. The ids and the link are get-only, while password,
 * expiry and shared name are settable, so EditSharingOutside can take a modified instance; null is
 * a valid ExpirationDate.
 */
using System;

namespace JalraNia.HighLevelLogic
{
    public interface ISharingOutside
    {
        long FileId { get; }
        long SharingId { get; }
        string SharingLink { get; } //getonly

        bool IsPasswordSet { get; set; }
        bool HasPasswordChanged { get; set; }
        DateTime? ExpirationDate { get; set; }
        string Password { get; set; }
        string SharedFileName { get; set; }
    }
}
