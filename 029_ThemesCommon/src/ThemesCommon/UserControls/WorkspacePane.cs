/*
 * A content control with two string dependency properties, Header and SubHeader, that a template
 * or binding can fill. The CLR properties only forward to GetValue and SetValue, so bindings,
 * styles and code all share the same stored values.
 */
namespace ThemesCommon.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class WorkspacePane : ContentControl
    {
        /// <summary>
        /// The default is String.Empty, so an untouched pane reads back an empty header rather than
        /// null.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(WorkspacePane), new PropertyMetadata(String.Empty));

        private static void HeadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as WorkspacePane).Header = e.NewValue as string;
        }

        public string Header { get { return (string)GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        public static readonly DependencyProperty SubHeaderProperty =
            DependencyProperty.Register("SubHeader", typeof(string), typeof(WorkspacePane), new PropertyMetadata(String.Empty));

        private static void SubHeadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as WorkspacePane).SubHeader = e.NewValue as string;
        }

        public string SubHeader { get { return (string)GetValue(SubHeaderProperty); } set { SetValue(SubHeaderProperty, value); } }
    }
}
