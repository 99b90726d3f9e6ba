namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// Puts part of the user interface together: built up by the container (its injection
    /// methods run), then Assembly is called once.
    /// </summary>
    public abstract class BaseAssembler
    {
        public abstract void Assembly();
    }
}
