namespace JalraNia.HighLevelLogic
{
    /// <summary>
    /// Whether the local source is kept or removed after it is added.
    /// </summary>
    public enum AddItemEffect
    {
        Copy, Move,
        // A recovered upload: the effect the user chose is not known any more.
        None,
        // 019's context-menu add: the source stays.
        Insert = Copy
    }
}
