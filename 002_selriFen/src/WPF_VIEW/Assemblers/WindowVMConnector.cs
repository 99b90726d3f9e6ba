/*
 * Ties window view models to WPF windows, using one holder per connection that creates, shows,
 * hides and closes a window when its view model raises Opened or Closed. Connect builds a holder,
 * lets the view container inject into it, subscribes it, and files it under the current mode.
 * Holders made before SetToAfterLoginMode go into the first pair of collections and later ones
 * into the second, so ClearAfterLoginData can drop only the second. The merged views combine both
 * pairs, and MainWindow uses them to find the owner for dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IBard.Collections;
using IBard.Controls;
using selriFen.Infrastructure;
using selriFen.WPF_View.Views;
using selriFen.WPF_ViewModels.ViewModels;
using Unity;
using WpfUtil.Helpers;
using System.Windows;
using Utils;

namespace selriFen.WPF_View.Assemblers {
	public class WindowVMConnector:IDisposable {

		/// <summary>
		/// Picks the collection pair Connect writes to; only SetToAfterLoginMode changes it.
		/// </summary>
		ContainerMode _mode;
		bool _disposed;
		readonly Dictionary<WindowViewModel, object> _vmToWindowDictionary0 = new Dictionary<WindowViewModel, object>();
		readonly List<IHolder> _holdersList0 = new List<IHolder>();

		readonly Dictionary<WindowViewModel, object> _vmToWindowDictionary1 = new Dictionary<WindowViewModel, object>();
		readonly List<IHolder> _holdersList1 = new List<IHolder>();

		internal void CloseWindows() {
			GUICommons.Invoke(
				() => {
					foreach (var holder in HolderList) {
						holder.Close();
					}
				}
			);
		}

		/// <summary>
		/// Only forgets the after-login holders: their windows stay open and they stay subscribed
		/// to their view models.
		/// </summary>
		public void ClearAfterLoginData() {
			_holdersList1.Clear();
			_vmToWindowDictionary1.Clear();
		}

		public void SetToAfterLoginMode() {
			Mode = ContainerMode.AfterLogin;
		}

		#region Connect

		public void Connect<WindowType>(WindowViewModel viewModel) where WindowType : Window, new() {
			Connect<WindowType>(viewModel, null);
		}

		public void Connect<WindowType>(WindowViewModel viewModel, Action<WindowType> initAction) where WindowType : Window, new() {
			Connect(viewModel, initAction, false);
		}

		public void Connect<WindowType>(WindowViewModel viewModel, bool unloadOnClose) where WindowType : Window, new() {
			Connect<WindowType>(viewModel, null, unloadOnClose);
		}

		public void Connect<WindowType>(WindowViewModel viewModel, Action<WindowType> initAction, bool unloadOnClose) where WindowType : Window, new() {
			var holder = new InternalHolder<WindowType>(viewModel, initAction, unloadOnClose, this);

			// Lets the view container inject into the holder before it starts receiving events.
			ViewContainer.BuildUp(holder);

			holder.AddEvents();
			// In any other mode the holder is subscribed but stored nowhere.
			switch(_mode) {
				case ContainerMode.Init:
					Add(_vmToWindowDictionary0, _holdersList0, viewModel, holder);
					break;
				case ContainerMode.AfterLogin:
					Add(_vmToWindowDictionary1, _holdersList1, viewModel, holder);
					break;
			}
		}

		/// <summary>
		/// The list keeps every holder, while the dictionary keeps only the latest holder per view
		/// model.
		/// </summary>
		void Add<WindowType>(Dictionary<WindowViewModel, object> vmToWindowDictionary,List<IHolder> holdersList, WindowViewModel viewModel, InternalHolder<WindowType> holder) where WindowType : Window, new() {
			holdersList.Add(holder);
			if(vmToWindowDictionary.ContainsKey(viewModel)) {
				vmToWindowDictionary.Remove(viewModel);
			}
			vmToWindowDictionary.Add(viewModel, holder);
		}

		#endregion

		#region fetch

		/// <summary>
		/// Returns a fresh merged copy on each read; a view model stored in both pairs with
		/// different holders makes ToDictionary throw on the duplicate key.
		/// </summary>
		public IDictionary<WindowViewModel, object> VmToWindowDictionary {
			get {
				return _vmToWindowDictionary0
					.Union(_vmToWindowDictionary1)
					.ToDictionary(pair => pair.Key, pair => pair.Value);
			}
		}

		/// <summary>
		/// Union drops a holder present in both lists, and the fresh list can be enumerated while
		/// holders close or dispose.
		/// </summary>
		public IList<IHolder> HolderList {
			get {
				return _holdersList0.Union(_holdersList1).ToList();
			}
		}

		/// <summary>
		/// Returns null when no holder is stored for the resolved MainWindowVM; the cast expects it
		/// was connected with the MainWindow type.
		/// </summary>
		public Window MainWindow {
			get {
				var mainWindowVM = VMContainer.Resolve<MainWindowVM>();
				object holder;
				VmToWindowDictionary.TryGetValue(mainWindowVM, out holder);
				if(holder != null) {
					var windowWithHolder = (InternalHolder<MainWindow>)holder;
					return windowWithHolder.Window;
				}
				return null;
			}
		}

		public ContainerMode Mode {
			get { return _mode; }
			private set { _mode = value; }
		}

		#endregion

		/// <summary>
		/// Runs on the GUI thread because disposing a holder closes its window; a second call
		/// returns at once.
		/// </summary>
		public void Dispose() {
			if(_disposed) {
				return;
			}
			GUICommons.Invoke(
				() => {
					foreach(var holder in HolderList) {
						VmToWindowDictionary.Remove(holder.ViewModel);
						holder.Dispose();
					}
				}
			);
			_disposed = true;
		}

		/// <summary>
		/// Owns one lazily created window; with unloadOnClose false the window is hidden and
		/// reused, otherwise it is rebuilt on the next open.
		/// </summary>
		class InternalHolder<WindowType>:IHolder, IClosable where WindowType:Window, new() {
			readonly Action<WindowType> _initAction;
			WindowType _window;
			WindowViewModel _viewModel;
			readonly bool _unloadOnClose;
			/// <summary>
			/// Set while one side closes the other, so the Closing and Closed handlers don't call
			/// each other in a loop.
			/// </summary>
			bool _viewModelClosing;
			WindowVMConnector _connector;

			public InternalHolder(WindowViewModel viewModel, Action<WindowType> initAction, bool unloadOnClose, WindowVMConnector connector)
				: this(viewModel, connector) {
				_initAction = initAction;
				_unloadOnClose = unloadOnClose;
			}

			public InternalHolder(WindowViewModel viewModel, WindowVMConnector connector) {
				_viewModel = viewModel;
				_connector = connector;
			}

			public void AddEvents() {
				_viewModel.Opened += Opened;
				_viewModel.Closed += Closed;
			}

			public void Opened(object sender, EventArgs eventArgs) {
				// Creates and shows the window on the application's UI thread, whatever thread
				// raised Opened.
				Application.Current.Dispatcher.Invoke(new Action(() => {
					bool rebindIfWindowExists = true;

					if(_window == null) {
						_window = new WindowType();
						_window.DataContext = _viewModel;

						// Two-way bindings keep the window state and activation flag in step with
						// view model properties of the same names.
						_window.SetBinding(Window.WindowStateProperty, new System.Windows.Data.Binding(Window.WindowStateProperty.Name) { Mode = System.Windows.Data.BindingMode.TwoWay });
						_window.SetBinding(Window.ShowActivatedProperty, new System.Windows.Data.Binding(Window.ShowActivatedProperty.Name) { Mode = System.Windows.Data.BindingMode.TwoWay });

						_window.Closing += _window_Closing;
						if(_initAction != null) {
							_initAction(_window);
						}
						rebindIfWindowExists = false;
					}
					if(_viewModel.ShowAsDialog) {
						try {
							Window ownerWindow = _connector.MainWindow;
							_window.Owner = ownerWindow;
							_window.ShowDialog();
						} catch (Exception e) {
							Logger.WriteException(e);
							_window.Hide();
							_window.ShowDialog();
						}
					}
					else {
						// Only a reused window is refreshed, and only when the view model asks for
						// it.
						if(rebindIfWindowExists && _viewModel.RebindOnOpen) {
							_viewModel.RaisePropertyChangeForEach();
						}
						GUICommons.ShowAndActivate(_window);
					}
				}));
			}

			void _window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
				if(!_unloadOnClose) {
					e.Cancel = true;
				}
				else {
					_window = null;
				}
				// Trace for a kept window: the user closes it, the close is cancelled, and
				// _viewModel.Close is called; if that raises Closed, the Closed handler hides the
				// window.
				if(!_viewModelClosing) {
					_viewModelClosing = true;
					_viewModel.Close();
					_viewModelClosing = false;
				}
			}

			public void Closed(object sender, EventArgs eventArgs) {
				GUICommons.Invoke(
					() => {
						// Null means the window was never built or was already unloaded by the
						// Closing handler.
						if(_window == null) {
							return;
						}
						if(_unloadOnClose) {
							if(!_viewModelClosing) {
								_viewModelClosing = true;
								_window.Close();
								_viewModelClosing = false;
								_window = null;
							}
						}
						else {
							_window.Hide();
						}
					});
			}

			/// <summary>
			/// Detaches Closing first so the final Close is neither cancelled nor passed back to
			/// the view model.
			/// </summary>
			public void Dispose() {
				if(_window != null) {
					_window.Closing -= _window_Closing;
					_window.Close();
					_window = null;
				}
				if(_viewModel != null) {
					_viewModel.Opened -= Opened;
					_viewModel.Closed -= Closed;
					_viewModel = null;
				}
			}

			/// <summary>
			/// A kept window goes through the Closing handler, which cancels the close and closes
			/// the view model instead.
			/// </summary>
			public void Close() {
				if(_window != null) {
					_window.Close();
				}
			}

			public Window Window {
				get { return _window; }
			}

			public WindowViewModel ViewModel {
				get { return _viewModel; }
			}
		}
	}
}
