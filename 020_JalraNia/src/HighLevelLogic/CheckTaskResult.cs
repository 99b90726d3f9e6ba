namespace JalraNia.HighLevelLogic
{
    /// <summary>
    /// Outcome of checking a queued task: run it, drop it, or skip it this time.
    /// </summary>
    public enum CheckTaskResult
    {
        RUN, REMOVE, OMMIT
    }
}
