/*
 * Kinds of special folder that GetSpecialFolder can resolve, numbered 0 to 4.
 */
using System;
using System.Runtime.InteropServices;

namespace galraRix.Api
{
    [ComVisible(true)]
    [Guid("06F68DCF-79DE-48F5-8292-3927108A71DA")]
    public enum SpecialFileType
    {
        RootDir,
        HomeDir,
        SyncDir,
        MobileDir,
        AppDataDir
    }
}
