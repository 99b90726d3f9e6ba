/// <summary>
/// Base of synchronization operations that holds a root node and a label.
/// </summary>
internal abstract class OperationBase
{
    /// <summary>
    /// The root node.
    /// </summary>
    private RootNode m_root;

    /// <summary>
    /// The label.
    /// </summary>
    private string m_label;

    protected OperationBase(RootNode root, string label)
    {
        SetRoot(root);
        SetLabel(label);
    }

    /// <summary>
    /// The get root.
    /// </summary>
    /// <returns>
    /// The <see cref="RootNode"/>.
    /// </returns>
    public RootNode GetRoot()
    {
        return m_root;
    }

    /// <summary>
    /// The setters are private and nothing shown calls them, so GetRoot and GetLabel return null
    /// unless a setter is used elsewhere in this class.
    /// </summary>
    private void SetRoot(RootNode root)
    {
        m_root = root;
    }

    public virtual string GetLabel()
    {
        return this.m_label;
    }

    private void SetLabel(string label)
    {
        m_label = label;
    }
}
