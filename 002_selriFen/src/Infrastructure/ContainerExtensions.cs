using System;
using System.Diagnostics.CodeAnalysis;
using Unity;

namespace selriFen.Infrastructure
{
	/// <summary>
	/// Registers an instance under service type S, runs an optional setup action, then lets Unity
	/// inject dependencies into it.
	/// </summary>
	public static class ContainerExtensions
	{
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public static T Register<S, T>(this IUnityContainer container)
			where T : S, new()
		{
			return Register<S, T>(container, action: null);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public static T Register<S, T>(this IUnityContainer container, Action<T> action)
			where T : S, new()
		{
			// S -> options type (public)
			// T -> type to construct (public or internal)
			return Register<S, T>(container, item: default(T) == null ? new T() : default(T), action: action);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public static T Register<S, T>(this IUnityContainer container, T item)
			where T : S
		{
			return Register<S, T>(container, item, action: null);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public static T Register<S, T>(this IUnityContainer container, T item, Action<T> action)
			where T : S
		{
			// The instance is registered before BuildUp, so its injected dependencies can resolve
			// S back to this same instance.
			container.RegisterInstance<S>(item);
			if (action != null)
				action(item);
			// Unity 5 builds an instance registration up with nothing injected: under a name of its own
			// the build-up runs T's injection members on the instance, and S still resolves to it.
			container.BuildUp(typeof(T), item, typeof(T).FullName);
			return item;
		}
	}
}
