namespace selriFen.WPF_VIEW.Items.Tree
{
    /// <summary>
    /// What a remote tree view asks of the helper that fills it: the node selected in it.
    /// </summary>
    public interface ITreeIBardTreePathHelper
    {
        ITreeNode SelectedNode { get; set; }
    }
}
