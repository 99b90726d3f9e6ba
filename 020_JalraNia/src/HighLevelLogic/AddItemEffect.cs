namespace JalraNia.HighLevelLogic
{
    /// <summary>
    /// Whether the local source is kept or removed after it is added.
    /// </summary>
    public enum AddItemEffect
    {
        Copy, Move
    }
}
