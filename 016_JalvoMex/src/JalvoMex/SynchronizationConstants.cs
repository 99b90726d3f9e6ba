/*
 * Synchronization settings. Every field except the const SynchronizationVersion is a writable
 * static, so any code can change it at run time.
 */
using System;

namespace JalvoMex
{
    public static class SynchronizationConstants
    {
        public static String SmartTraceName = "DataSynchronization";
        public static Int32 TwoWayLocalSynchroIntervalSec = 5;
        public static Int32 TwoWayBothSynchroIntervalSec = 30;
        public static Int32 ActivelyRotChange = 50;
        public const Int32 SynchronizationVersion = 2;
    }
}
