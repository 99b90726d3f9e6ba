/*
 * Turns short text codes for a stored file's state into DatabaseFileRecoveryState or
 * SpecialFileType values. Both parsers return Undefined for null, but an unrecognised non-null
 * code gets a default value instead.
 */
using JalraNia.RemoteCommunication;

internal static class FileStateParser
{
    public static DatabaseFileRecoveryState ParseRecoveryState(string s)
    {
        if (s != null)
        {
            // Matching is exact and case-sensitive, so "None" matches here but "none" falls
            // through to the default below.
            switch (s)
            {
                case "vsservice":
                    return DatabaseFileRecoveryState.UsesVssService;
                case "direct":
                    return DatabaseFileRecoveryState.DirectCopy;
                case "None":
                    return DatabaseFileRecoveryState.DontNeedVssService;
                case "dbstop":
                    return DatabaseFileRecoveryState.HandledByDBApi;
                case "belowThreshold":
                    return DatabaseFileRecoveryState.SmallSizedStorage;
            }

            // One more code maps to Undefined; it is taken from the lookup table rather than
            // written as a literal.
            if (s == StringLookup.GetString(-1084482777))
            {
                return DatabaseFileRecoveryState.Undefined;
            }

            // Any other non-null code is treated as UsesVssService, so an unknown value never
            // comes out as Undefined.
            return DatabaseFileRecoveryState.UsesVssService;
        }

        return DatabaseFileRecoveryState.Undefined;
    }

    public static SpecialFileType ParseSpecialFileType(string s)
    {
        if (s != null)
        {
            if (s == "wc")
            {
                return SpecialFileType.WorkingCopy;
            }

            if (s == "vsservice")
            {
                return SpecialFileType.UsesVssService;
            }

            if (s == "storage")
            {
                return SpecialFileType.Storage;
            }

            if (s == "nocopy")
            {
                return SpecialFileType.NoCopy;
            }

            if (s == "dbstop")
            {
                return SpecialFileType.HandledByDBApi;
            }

            // Unrecognised codes give NoSpecial, while null gives Undefined. The codes "vsservice"
            // and "dbstop" are the same ones the recovery-state parser accepts.
            return SpecialFileType.NoSpecial;
        }
        return SpecialFileType.Undefined;
    }
}
