using Unity;
using selriFen.WPF_ViewModels.ViewModels;
using System;
using selriFen.WPF_ViewModels.ViewModels.General;

namespace selriFen.Infrastructure
{
    /// <summary>
    /// Container which operates with PresentationModels
    /// </summary>
    public class VMContainer
    {
        /// <summary>
        /// Container controller with know about model container
        /// </summary>
        private static ContainerController _containerContoller;

        /// <summary>
        /// Inits this instance.
        /// </summary>
        public static void Init(ContainerController container)
        {
            _containerContoller = container;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="VMContainer" /> is initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        public static bool Initialized
        {
            get
            {
                // Init must be called before Instance is used. Otherwise Instance throws
                // NullReferenceException.
                return !(_containerContoller == null);
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IUnityContainer Instance
        {
            get
            {
                // Returns the controller's current container each time, so a container switched
                // inside the controller takes effect immediately.
                return _containerContoller.CurrentContainer;
            }
        }

        /// <summary>
        /// Builds up the specified obj inner objects.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">The obj.</param>
        public static void BuildUp<T>(T obj)
        {
            // Injects dependencies into an object that already exists. It does not register that
            // object.
            Instance.BuildUp<T>(obj);
        }

        /// <summary>
        /// Registers the view model
        /// </summary>
        /// <typeparam name="S">Interface or abstract class</typeparam>
        /// <typeparam name="T">New creatable implementation</typeparam>
        public static void RegisterViewModel<S, T>() where S : BaseViewModel where T : S, new()
        {
            // A view-model type marked as multiple is registered as a MultipleVMs collection of
            // itself instead. This works only when S and T are the same type.
            if (MultipleVMAttribute.IsDefined<T>(true))
            {
                if (typeof(S) != typeof(T))
                {
                    throw new ArgumentException("Cannot register multiple VM with diffrent type");
                }

                VMContainer.RegisterViewModel<MultipleVMs<T>, MultipleVMs<T>>();
            }
            else
            {
                // RegisterViewModel passes a delegate that calls RaiseRegister on the view-model.
                Instance.Register<S, T>(vm => vm.RaiseRegister());
            }
        }

        /// <summary>
        /// Adds the specified presentation model with RegisterInstance type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">The obj.</param>
        public static void RegisterInstance<T>(T obj)
        {
            Instance.RegisterInstance<T>(obj);
        }

        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Resolve<T>() where T : BaseViewModel, new()
        {
            if (MultipleVMAttribute.IsDefined<T>(true))
            {
                // For multiple view-models, each call adds and returns a new item, so two calls
                // give two distinct view-models.
                var vms = Instance.Resolve<MultipleVMs<T>>();
                return vms.AddItemVM();
            }
            else
            {
                return Instance.Resolve<T>();
            }
        }

        /// <summary>
        /// Builds up new.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T BuildUpNew<T>() where T : BaseViewModel, new()
        {
            // Always creates a new object and only injects its dependencies. Registrations for T
            // are not used.
            var obj = new T();
            Instance.BuildUp(obj);
            return obj;
        }
    }
}
