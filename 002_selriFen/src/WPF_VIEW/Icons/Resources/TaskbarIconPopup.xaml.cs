/*
 * Popup for the taskbar icon that appears without animation at an absolute screen point and closes
 * on a click outside it or on its close button.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Hardcodet.Wpf.TaskbarNotification;

namespace selriFen.WPF_View.Icons.Resources {
	public partial class TaskbarIconPopup:Popup {
		public TaskbarIconPopup() {
			InitializeComponent();
			this.AllowsTransparency = true;
			PopupAnimation = PopupAnimation.None;
			Placement = PlacementMode.AbsolutePoint;
			StaysOpen = false;
		}

		/// <summary>
		/// Registered as a dependency property so XAML can bind or set it; it starts at 0.
		/// </summary>
		public static readonly DependencyProperty ClickCountProperty =
						DependencyProperty.Register("ClickCount",
						typeof(int),
						typeof(TaskbarIconPopup),
						new FrameworkPropertyMetadata(0));

		public int ClickCount {
			get { return (int)GetValue(ClickCountProperty); }
			set { SetValue(ClickCountProperty, value); }
		}

		void ClosePopupButton_Click(object sender, RoutedEventArgs e)
		{
			this.IsOpen = false;
		}
	}
}
