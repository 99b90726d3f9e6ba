namespace WpfUtil.Collections.Items
{
    /// <summary>
    /// An item that knows its zero-based position in the list that holds it.
    /// </summary>
    public interface IHasItemIndex
    {
        int ItemIndex { get; set; }
    }
}
