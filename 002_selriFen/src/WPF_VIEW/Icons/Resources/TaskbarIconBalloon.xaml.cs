/*
 * Code-behind for a taskbar icon balloon that shows BalloonText, closes on request and stays open
 * while the mouse is over it. Once the icon starts closing it, the balloon holds off the immediate
 * close and stops resetting the timer, and its hosting popup is closed when the fade-out ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Hardcodet.Wpf.TaskbarNotification;
using System.Windows.Controls.Primitives;

namespace selriFen.WPF_View.Icons.Resources {
	public partial class TaskbarIconBalloon:UserControl {
		public string BalloonText {
			get { return (string)GetValue(BalloonTextProperty); }
			set { SetValue(BalloonTextProperty, value); }
		}

		public static readonly DependencyProperty BalloonTextProperty =
			DependencyProperty.Register("BalloonText",
				typeof(string),
				typeof(TaskbarIconBalloon),
				new FrameworkPropertyMetadata(string.Empty)
			);

		bool isClosing;

		public TaskbarIconBalloon() {
			InitializeComponent();
			TaskbarIcon.AddBalloonClosingHandler(this, OnBalloonClosing);
		}

		void OnBalloonClosing(object sender, RoutedEventArgs e) {
			e.Handled = true;	//suppresses the popup from being closed immediately
			isClosing = true;
		}

		void imgClose_MouseDown(object sender, MouseButtonEventArgs e) {
			TaskbarIcon tb = TaskbarIcon.GetParentTaskbarIcon(this);
			tb.CloseBalloon();
		}

		void grid_MouseEnter(object sender, MouseEventArgs e) {
			// After closing has begun, hovering no longer restarts the close timer.
			if(isClosing) {
				return;
			}
			TaskbarIcon tb = TaskbarIcon.GetParentTaskbarIcon(this);
			tb.ResetBalloonCloseTimer();
		}

		void OnFadeOutCompleted(object sender, EventArgs e) {
			// The cast expects the balloon to sit directly inside a Popup.
			Popup pp = (Popup)this.Parent;
			pp.IsOpen = false;
		}
	}
}
