/*
 * Template base for services: the public Open and Close call virtual hooks that subclasses
 * override and that do nothing here.
 */
using selriFen.WPF_Model.Services;

namespace IBardClient.WPF_Model
{
    public class ServiceBase : IServiceBase
    {
        public void Open()
        {
            OnOpen();
        }

        protected virtual void OnOpen() { }

        public void Close()
        {
            OnClose();
        }

        protected virtual void OnClose() { }
    }
}
