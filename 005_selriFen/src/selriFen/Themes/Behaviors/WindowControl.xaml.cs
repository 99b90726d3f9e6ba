/*
 * Code-behind for a custom window template: the title-bar buttons close or minimize the window,
 * dragging the title bar moves it, and on load the window is resized to show or hide a 10-pixel
 * shadow margin on each side. Props defines attached properties that hold the window's full size
 * and an optional transparency switch. Window_Loaded stores the full size in Width_ and Height_,
 * then listens to Theme.Options for IsShadowVisibleForWindow changes and recomputes size and
 * position from those stored values each time.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using ThemesCommon.ViewModels;
using WpfUtil;
using WpfUtil.Helpers;
using WpfThemes;
using WpfApplication = System.Windows.Application;
using WpfButton = System.Windows.Controls.Button;
using WpfTextBox = System.Windows.Controls.TextBox;
using WpfListBox = System.Windows.Controls.ListBox;
using WpfMenuItem = System.Windows.Controls.MenuItem;
using WpfBorder = System.Windows.Controls.Border;
using WpfContentControl = System.Windows.Controls.ContentControl;
using WpfThumb = System.Windows.Controls.Primitives.Thumb;
using WpfMessageBox = System.Windows.MessageBox;
using WpfEventHandler = System.Windows.RoutedEventHandler;
using WpfDragDeltaEventHandler = System.Windows.Controls.Primitives.DragDeltaEventHandler;
using WpfMouseButtonEventHandler = System.Windows.Input.MouseButtonEventHandler;
using WpfMouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using WpfDragDeltaEventArgs = System.Windows.Controls.Primitives.DragDeltaEventArgs;
using WpfFrameworkElement = System.Windows.FrameworkElement;

namespace selriFen.Themes.Behaviors
{
    using WpfCursors = System.Windows.Input.Cursors;
    using MenuItem = System.Windows.Controls.MenuItem;
    using System.Windows;

    public partial class WindowControl
    {
        /// <summary>
        /// The button sits inside the window's template, so its TemplatedParent is the window; the
        /// view model gets DialogResult false and runs its before-close actions before Close is
        /// called.
        /// </summary>
        private void CloseWindowButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var window = (System.Windows.Window) ((System.Windows.FrameworkElement)sender).TemplatedParent;
            (window.DataContext as IWindow).DialogResult = false;
            (window.DataContext as IWindow).PerformBeforeCloseViewActions();
            window.Close();
        }

        private void MinimizeWindowButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var window = (System.Windows.Window)((System.Windows.FrameworkElement)sender).TemplatedParent;
            window.WindowState = System.Windows.WindowState.Minimized;
        }

        private void TitleBar_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var window = (System.Windows.Window)((System.Windows.FrameworkElement)sender).TemplatedParent;
            // WPF's DragMove needs the left mouse button to be pressed, and then moves the window
            // until the button is released.
            window.DragMove();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var sender_ = (System.Windows.Window) sender;
            // The handler ignores every other property name. With the shadow shown, the size is
            // the stored full size; with it hidden, the size is 20 less in each dimension and the
            // window moves 10 right and down, so the visible area stays put. Example: stored
            // 820x620 at Left 100 gives 800x600 at Left 110, and showing the shadow again restores
            // 820x620 at Left 100.
            var IsShadowVisibleForWindowChangedHandler = new PropertyChangedEventHandler(
                (Object sender__, PropertyChangedEventArgs args__) =>
                {
                    GUICommons.Invoke(new Action(() =>
                    {
                        if (args__.PropertyName == "IsShadowVisibleForWindow")
                        {
                            var AllowTransparency__ = Props.GetAllowTransparency_((Window)sender);
                            var prevWidth = sender_.Width;
                            var prevHeight = sender_.Height;
                            var IsShadowVisibleForWindow__ = WpfThemes.Theme.Options.IsShadowVisibleForWindow;
                            // A shadow needs a transparent window, so an explicit false overrides
                            // the theme option; null leaves the option in charge.
                            if (AllowTransparency__.HasValue && !AllowTransparency__.Value) IsShadowVisibleForWindow__ = false;
                            if (IsShadowVisibleForWindow__)
                            {
                                sender_.Width = Props.GetWidth_((Window)sender);
                                sender_.Height = Props.GetHeight_((Window)sender);
                            }
                            else
                            {
                                sender_.Width = Props.GetWidth_((Window)sender) - 20;
                                sender_.Height = Props.GetHeight_((Window)sender) - 20;
                            }
                            // The position moves only when the size really changed, so a repeated
                            // notification with the same state does not shift the window again.
                            if (sender_.Width != prevWidth || sender_.Height != prevHeight)
                            {
                                if (IsShadowVisibleForWindow__)
                                {
                                    sender_.Top -= 10;
                                    sender_.Left -= 10;
                                }
                                else
                                {
                                    sender_.Top += 10;
                                    sender_.Left += 10;
                                }
                            }
                        }
                    }));
                });
            WpfThemes.Theme.Options.PropertyChanged += IsShadowVisibleForWindowChangedHandler;
            // Theme.Options is reached through the type and outlives the window; removing the
            // handler on Closed keeps it from holding the closed window reachable and from
            // resizing it.
            sender_.Closed += (s, a) => WpfThemes.Theme.Options.PropertyChanged -= IsShadowVisibleForWindowChangedHandler;
            // The full size must be stored before the first call below; with the 0.0 default, a
            // hidden shadow would set the width to -20.
            Props.SetWidth_((Window) sender, sender_.Width);
            Props.SetHeight_((Window) sender, sender_.Height);
            // Applies the current shadow option once at load, since no change notification may
            // arrive until the option changes.
            IsShadowVisibleForWindowChangedHandler(sender_, new PropertyChangedEventArgs("IsShadowVisibleForWindow"));
        }
    }

    /// <summary>
    /// Attached properties used by the window template and Window_Loaded; Width_ and Height_
    /// default to 0.0, and AllowTransparency_ defaults to null.
    /// </summary>
    public class Props : System.Windows.DependencyObject
    {
        public static readonly System.Windows.DependencyProperty Width_Property =
            System.Windows.DependencyProperty.RegisterAttached(
                "Width_",
                typeof(double),
                typeof(Props),
                new System.Windows.PropertyMetadata(0.0)
            );

        public static void SetWidth_(DependencyObject dp, double value)
        {
            dp.SetValue(Width_Property, value);
        }

        public static double GetWidth_(DependencyObject dp)
        {
            return (double)dp.GetValue(Width_Property);
        }

        public static readonly System.Windows.DependencyProperty Height_Property =
            System.Windows.DependencyProperty.RegisterAttached(
                "Height_",
                typeof(double),
                typeof(Props),
                new System.Windows.PropertyMetadata(0.0)
            );

        public static void SetHeight_(DependencyObject dp, double value)
        {
            dp.SetValue(Height_Property, value);
        }

        public static double GetHeight_(DependencyObject dp)
        {
            return (double)dp.GetValue(Height_Property);
        }

        public static readonly System.Windows.DependencyProperty AllowTransparency_Property =
            System.Windows.DependencyProperty.RegisterAttached(
                "AllowTransparency_",
                typeof(bool?),
                typeof(Props),
                new System.Windows.PropertyMetadata(null, AllowTransparency_Changed)
            );

        /// <summary>
        /// Copies a non-null value onto Window.AllowsTransparency, while null leaves it unchanged.
        /// The cast requires the target to be a Window, and WPF accepts an AllowsTransparency
        /// change only before the window is shown.
        /// </summary>
        private static void AllowTransparency_Changed(
            System.Windows.DependencyObject depObj,
            System.Windows.DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue != null)
            {
                ((Window)depObj).AllowsTransparency = (bool)args.NewValue;
            }
        }

        public static void SetAllowTransparency_(DependencyObject dp, bool? value)
        {
            dp.SetValue(AllowTransparency_Property, value);
        }

        public static bool? GetAllowTransparency_(DependencyObject dp)
        {
            return (bool?)dp.GetValue(AllowTransparency_Property);
        }
    }
}
