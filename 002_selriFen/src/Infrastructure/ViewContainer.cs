/*
 * Static access point to the Unity container held by a ContainerController, plus helpers that wire
 * windows to their view models. Init must run before anything else, because every other member
 * reaches the container through Instance. A window/view-model pair goes either to a
 * multiple-window assembler or to a simple one, depending on MultipleVMAttribute on the view-model
 * type. In both cases the container builds up the assembler before its Assembly call runs.
 */
using System;
using System.Windows;
using selriFen.WPF_View.Assemblers;
using selriFen.WPF_View.Views.Assemblers;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.General;
using Unity;

namespace selriFen.Infrastructure
{
    public class ViewContainer
    {
        /// <summary>
        /// Set only by Init and null until then, so any use of Instance before Init throws a
        /// NullReferenceException.
        /// </summary>
        private static ContainerController _containerContoller = null;

        public static void Init(ContainerController container)
        {
            _containerContoller = container; 
        }

        /// <summary>
        /// Reads CurrentContainer on every access instead of caching it, so later calls pick up any
        /// container the controller now holds.
        /// </summary>
        public static IUnityContainer Instance
        {
            get { return _containerContoller.CurrentContainer; }
        }

        public static void BuildUp<T>(T obj)
        {
            Instance.BuildUp(obj);
        }

        private static MultipleWindowAssembler<WndType, MultipleVMsType , ItemVM> BuildUpAndRunMultipleWindowAssembler<WndType, MultipleVMsType, ItemVM>
            (Action<WndType> initAction)
            where WndType : Window, new()
            where MultipleVMsType : MultipleVMs<ItemVM>
            where ItemVM : WindowViewModel, new()
        {
            var assembler = new MultipleWindowAssembler<WndType, MultipleVMsType, ItemVM>(initAction);
            BuildUpAndAssembly(assembler);
            return assembler;
        }

        public static void AssemblyWindowAndVM<Wnd, WndVM>()
            where Wnd : Window, new()
            where WndVM : WindowViewModel, new()
        {
            AssemblyWindowAndVM<Wnd, WndVM>(null);
        }

        public static void AssemblyWindowAndVM<Wnd, WndVM>(Action<Wnd> initAction)
            where Wnd : Window, new()
            where WndVM : WindowViewModel, new()
        {
            // When MultipleVMAttribute.IsDefined reports the attribute for WndVM, the window is
            // assembled through MultipleVMs<WndVM>; otherwise a single window/view-model pair is
            // assembled.
            if (MultipleVMAttribute.IsDefined<WndVM>(true))
            {
                BuildUpAndRunMultipleWindowAssembler<Wnd, MultipleVMs<WndVM>, WndVM>(initAction);
            }
            else
            {
                BuildUpAndRunWindowAssembler<Wnd, WndVM>(initAction);
            }
        }

        private static SimpleWindowAssembler<Wnd, WndVM> BuildUpAndRunWindowAssembler<
            Wnd, WndVM>(Action<Wnd> initAction)
            where Wnd : Window, new()
            where WndVM : WindowViewModel, new()
        {
            var assembler = new SimpleWindowAssembler<Wnd, WndVM>(initAction);
            BuildUpAndAssembly(assembler);
            return assembler;
        }

        /// <summary>
        /// Build-up comes first so that members the container injects are already set when Assembly
        /// runs.
        /// </summary>
        private static void BuildUpAndAssembly<T>(T assembler) where T : BaseAssembler
        {
            BuildUp(assembler);
            assembler.Assembly();
        }

        /// <summary>
        /// Follows the same build-up-then-Assembly order, but creates the assembler through its
        /// parameterless constructor and hands it back to the caller.
        /// </summary>
        public static AssemblerType SimpleRegisterAndRunAssembler<AssemblerType>()where AssemblerType : BaseAssembler, new()
        {
            var obj = new AssemblerType();
            BuildUp(obj);
            obj.Assembly();

            return obj;
        }
        /// <summary>
        /// Registers obj with Unity as the instance for type T, so later Resolve&lt;T&gt; calls
        /// return this object.
        /// </summary>
        public static void RegisterInstance<T>(T obj)
        {
            Instance.RegisterInstance(obj);
        }

        public static T Resolve<T>()
        {
            return Instance.Resolve<T>();
        }
    }
}
