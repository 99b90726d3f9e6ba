using Unity;
using selriFen.WPF_Model.Services;

namespace selriFen.Infrastructure
{
	/// <summary>
	/// Container for model namespace objects
	/// </summary>
	public class ModelContainer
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
		/// Gets a value indicating whether this <see cref="ModelContainer"/> is initialized.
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
			ModelContainer.Instance.BuildUp<T>(obj);
		}

        /// <summary>
        /// Registers the service.
        /// </summary>
        /// <typeparam name="S">Interface</typeparam>
        /// <typeparam name="T">Impl</typeparam>
        internal static T RegisterService<S, T>() where S : IServiceBase where T : S, new()
        {
            // Only types implementing IServiceBase with a parameterless constructor can be
            // registered here.
            return ModelContainer.Instance.Register<S, T>();
        }

		/// <summary>
		/// Registers the service.
		/// </summary>
		/// <typeparam name="S">Interface</typeparam>
		/// <typeparam name="T">Impl</typeparam>
		internal static T RegisterAndOpenService<S, T>() where S : IServiceBase where T : S, new()
		{
			var serv = RegisterService<S, T>();
			// Open runs right after registration. If Open throws, the service stays registered but
			// is not opened.
			serv.Open();

			return serv;
		}

		/// <summary>
		/// Adds the specified presentation model with RegisterInstance type
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj">The obj.</param>
		public static void RegisterInstance<T>(T obj)
		{
			ModelContainer.Instance.RegisterInstance<T>(obj);
		}

		/// <summary>
		/// Resolves this instance.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static T Resolve<T>()
		{
			// Unlike VMContainer.Resolve, this has no constraint on T and no special case for
			// multiple instances.
			return ModelContainer.Instance.Resolve<T>();
		}
	}
}
