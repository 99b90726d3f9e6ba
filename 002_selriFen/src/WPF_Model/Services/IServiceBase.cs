namespace selriFen.WPF_Model.Services
{
    /// <summary>
    /// A model service kept in ModelContainer: opened when registered (or later), closed on exit.
    /// </summary>
    public interface IServiceBase
    {
        void Open();

        void Close();
    }
}
