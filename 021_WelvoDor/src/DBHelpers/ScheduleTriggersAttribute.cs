namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// The columns of the ScheduleTriggers table, in table order (ScheduleTriggersDBHelper maps
    /// each to its name and type).
    /// </summary>
    internal enum ScheduleTriggersAttribute
    {
        TriggerId,
        ScheduleId,
        SerializedTrigger
    }
}
