using System;
using System.Collections.ObjectModel;
using selriFen.Infrastructure;

namespace selriFen.WPF_ViewModels.ViewModels.General
{
    /// <summary>
    /// The view models of a type marked [MultipleVM]: each resolve adds a new one (built up by the
    /// container); MultipleWindowAssembler gives each its own window, and a closed window view
    /// model leaves the list.
    /// </summary>
    public class MultipleVMs<T> : BaseViewModel where T : BaseViewModel, new()
    {
        private readonly ObservableCollection<T> _items = new ObservableCollection<T>();

        public ObservableCollection<T> Items
        {
            get { return _items; }
        }

        public event EventHandler<ItemVMAddedEventArgs<T>> ItemAdded;

        public T AddItemVM()
        {
            var vm = new T();
            VMContainer.BuildUp(vm);
            vm.RaiseRegister();
            lock (_items)
            {
                _items.Add(vm);
            }
            var windowVM = vm as WindowViewModel;
            if (windowVM != null)
            {
                windowVM.Closed += (sender, args) => RemoveItemVM(vm);
            }
            EventHandler<ItemVMAddedEventArgs<T>> handler = ItemAdded;
            if (handler != null)
            {
                handler(this, new ItemVMAddedEventArgs<T>(vm));
            }
            return vm;
        }

        public void RemoveItemVM(T vm)
        {
            lock (_items)
            {
                _items.Remove(vm);
            }
        }
    }

    public class ItemVMAddedEventArgs<T> : EventArgs
    {
        public ItemVMAddedEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
