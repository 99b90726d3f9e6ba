using System;
using System.Windows;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.General;
using Unity;

namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// One window for one view model: registers the view model and connects it with a window of
    /// the type, created when the view model is first opened.
    /// </summary>
    public class SimpleWindowAssembler<Wnd, WndVM> : BaseAssembler
        where Wnd : Window, new()
        where WndVM : WindowViewModel, new()
    {
        private readonly Action<Wnd> _initAction;
        private WindowVMConnector _connector;

        public SimpleWindowAssembler(Action<Wnd> initAction)
        {
            _initAction = initAction;
        }

        public override void Assembly()
        {
            if (!VMContainer.Instance.IsRegistered<WndVM>())
            {
                VMContainer.RegisterViewModel<WndVM, WndVM>();
            }
            _connector.Connect(VMContainer.Resolve<WndVM>(), _initAction);
        }

        [InjectionMethod]
        public void Inject(WindowVMConnector connector)
        {
            _connector = connector;
        }
    }

    /// <summary>
    /// A window for each view model of a [MultipleVM] type: each added view model gets its own
    /// window, unloaded when it closes.
    /// </summary>
    public class MultipleWindowAssembler<WndType, MultipleVMsType, ItemVM> : BaseAssembler
        where WndType : Window, new()
        where MultipleVMsType : MultipleVMs<ItemVM>
        where ItemVM : WindowViewModel, new()
    {
        private readonly Action<WndType> _initAction;
        private WindowVMConnector _connector;

        public MultipleWindowAssembler(Action<WndType> initAction)
        {
            _initAction = initAction;
        }

        public override void Assembly()
        {
            if (!VMContainer.Instance.IsRegistered<MultipleVMs<ItemVM>>())
            {
                VMContainer.RegisterViewModel<ItemVM, ItemVM>();
            }
            var vms = VMContainer.Instance.Resolve<MultipleVMs<ItemVM>>();
            vms.ItemAdded += (sender, args) => _connector.Connect(args.Item, _initAction, true);
        }

        [InjectionMethod]
        public void Inject(WindowVMConnector connector)
        {
            _connector = connector;
        }
    }
}
