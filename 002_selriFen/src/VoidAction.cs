namespace selriFen
{
    /// <summary>
    /// Work handed to the main thread (WpfGuiProvider.InvokeIfRequired).
    /// </summary>
    public delegate void VoidAction();
}
