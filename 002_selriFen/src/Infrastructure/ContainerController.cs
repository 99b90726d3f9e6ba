/*
 * Holds a root Unity container and a current container that starts as the root. After login the
 * current one becomes a child of the root, so it also resolves the root's registrations.
 */
using Unity;

namespace selriFen.Infrastructure
{
	public class ContainerController
	{
		private readonly IUnityContainer _essencialsContainer;
		private IUnityContainer _currentContainer;
		private ContainerMode _containerMode;

		private readonly object _instanceLock = new object();

		public ContainerController()
		{
			_essencialsContainer = new UnityContainer();
			_currentContainer = _essencialsContainer;
		}

		public IUnityContainer CurrentContainer
		{
			get
			{
				lock (_instanceLock)
				{
					return _currentContainer;
				}
			}
		}

		public ContainerMode Mode
		{
			get
			{
				lock (_instanceLock)
				{
					return _containerMode;
				}
			}
			private set
			{
				lock (_instanceLock)
				{
					_containerMode = value;
				}
			}
		}

		public void SetToAfterLoginMode()
		{
			_containerMode = ContainerMode.AfterLogin;
			CreateAndSetChildContainer();
		}

		private void CreateAndSetChildContainer()
		{
			_currentContainer = _essencialsContainer.CreateChildContainer();
		}

		/// <summary>
		/// Disposes the current container and makes a new child. Call it only after
		/// SetToAfterLoginMode; before that, the current container is the root itself and would be
		/// disposed.
		/// </summary>
		public void ClearAfterLoginData()
		{
			_currentContainer.Dispose();
			CreateAndSetChildContainer();
		}
	}
}
