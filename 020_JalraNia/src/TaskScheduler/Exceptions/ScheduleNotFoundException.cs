/*
 * Reports a schedule id that could not be found, either alone or wrapping the database-level
 * not-found exception as the inner exception. The id travels through serialization under the
 * "ScheduleId" key.
 */
namespace JalraNia.TaskScheduler.Exceptions
{
    using JalraNia.FunctionalSubsystems.LocalDBManagement;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class ScheduleNotFoundException : Exception
    {
        private long scheduleId = 0L;

        protected ScheduleNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Must use the same key GetObjectData writes, or reading the value back throws.
            this.scheduleId = info.GetInt64("ScheduleId");
        }

        public ScheduleNotFoundException(long scheduleId)
        {
            this.scheduleId = scheduleId;
        }

        public ScheduleNotFoundException(DBScheduleNotFoundException dbsnfex, long scheduleId) : base(string.Empty, dbsnfex)
        {
            this.scheduleId = scheduleId;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ScheduleId", this.scheduleId);
            base.GetObjectData(info, context);
        }
    }
}
