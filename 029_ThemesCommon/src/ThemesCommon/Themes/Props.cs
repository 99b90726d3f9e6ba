/*
 * Defines attached properties that themes can set from XAML. The width and height default to 0 and
 * only store values. A nullable flag has a change callback that pushes its value into the target
 * Window's AllowsTransparency.
 */
namespace ThemesCommon.Themes
{
    using System.Windows;
    using System.Windows.Controls;

    public class Props : DependencyObject
    {
        #region Styling buttons.

        /// <summary>Normal + hover button width.</summary>
        public static readonly DependencyProperty Width_Property = DependencyProperty.RegisterAttached(
            "Width_", typeof(double), typeof(Props), new PropertyMetadata(0d));

        /// <summary>Normal + hover button width.</summary>
        public static void SetWidth_(DependencyObject dp, double value) { dp.SetValue(Width_Property, value); }

        public static double GetWidth_(DependencyObject dp) { return (double)dp.GetValue(Width_Property); }

        /// <summary>Normal + hover button height.</summary>
        public static readonly DependencyProperty Height_Property = DependencyProperty.RegisterAttached(
            "Height_", typeof(double), typeof(Props), new PropertyMetadata(0d));

        /// <summary>Normal + hover button height.</summary>
        public static void SetHeight_(DependencyObject dp, double value) { dp.SetValue(Height_Property, value); }

        public static double GetHeight_(DependencyObject dp) { return (double)dp.GetValue(Height_Property); }

        #endregion

        #region Window attributes

        /// <summary>
        /// Nullable with a null default, so the window's own AllowsTransparency is left alone until
        /// a theme sets true or false.
        /// </summary>
        public static readonly DependencyProperty AllowTransparency_Property =
            DependencyProperty.RegisterAttached("AllowTransparency_", typeof(bool?), typeof(Props),
                                                new PropertyMetadata(null, AllowTransparency_Changed));

        /// <summary>
        /// Runs on each change of the attached value and casts the target to Window, so this
        /// property only works when attached to a Window.
        /// </summary>
        private static void AllowTransparency_Changed(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            // Going back to null clears the attached value but does not restore the window's
            // earlier AllowsTransparency setting.
            if(args.NewValue != null)
                ((Window)depObj).AllowsTransparency = (bool)(args.NewValue);
        }

        public static void SetAllowTransparency_(DependencyObject dp, bool? value) { dp.SetValue(AllowTransparency_Property, value); }

        public static bool? GetAllowTransparency_(DependencyObject dp) { return (bool?)dp.GetValue(AllowTransparency_Property); }

        #endregion
    }
}
