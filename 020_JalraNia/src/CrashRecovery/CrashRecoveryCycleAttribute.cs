using System;

namespace JalraNia.CrashRecovery
{
    /// <summary>
    /// Lists the recovery cycles in which a crash recovery info is recovered. An info type without
    /// it is recovered in every cycle but Draw.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CrashRecoveryCycleAttribute : Attribute
    {
        public CrashRecoveryCycleType RecoveryCycleTypes { get; set; }

        /// <summary>
        /// Whether the given cycle is among the listed ones.
        /// </summary>
        public bool IsSetOnType(CrashRecoveryCycleType cycleType)
        {
            return (RecoveryCycleTypes & cycleType) == cycleType;
        }

        /// <summary>
        /// The attribute on the type itself (not inherited), or null.
        /// </summary>
        public static CrashRecoveryCycleAttribute GetAttributeValue(Type type)
        {
            object[] attributes = type.GetCustomAttributes(typeof(CrashRecoveryCycleAttribute), false);
            return attributes.Length > 0 ? (CrashRecoveryCycleAttribute)attributes[0] : null;
        }
    }
}
