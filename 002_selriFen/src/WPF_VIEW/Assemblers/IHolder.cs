using System;
using selriFen.WPF_ViewModels.ViewModels;

namespace IBard.Collections
{
    /// <summary>
    /// Holds a window view model and the window WindowVMConnector creates for it.
    /// </summary>
    public interface IHolder : IDisposable
    {
        WindowViewModel ViewModel { get; }

        void Close();
    }
}

namespace IBard.Controls
{
    /// <summary>
    /// Something whose window can be closed.
    /// </summary>
    public interface IClosable
    {
        void Close();
    }
}
