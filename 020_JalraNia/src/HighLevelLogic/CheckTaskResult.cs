namespace JalraNia.HighLevelLogic
{
    /// <summary>
    /// Outcome of checking a queued task: run it, drop it, or skip it this time.
    /// </summary>
    public enum CheckTaskResult
    {
        RUN, REMOVE, OMMIT,
        // Names the callers use: Ok runs the task, Fail skips it; the others are results of their
        // own.
        Ok = RUN,
        Fail = OMMIT,
        Run_nextPhase,
        Postponed,
        Stopped,
        InsufficientRights
    }
}
