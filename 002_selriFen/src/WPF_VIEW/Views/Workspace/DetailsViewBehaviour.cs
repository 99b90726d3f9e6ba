/*
 * Shows a details element inside the item container of a Selector for the item set as
 * ExpandedItem. On each change it searches the container's visual tree for a Panel, or failing
 * that a Border, and puts a vertical host panel there. The details element is built from
 * TemplateSelector, or from Template once and then reused. It is kept per selector in
 * TemplateInstance, taken out of its old host, added to the new one, and given the attached
 * DataContext value. Clearing Attach removes the current element from its host.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Utils.Abstraction;
using WpfUtil.Helpers;

namespace selriFen.WPF_View.Views.Workspace
{
    /// <summary>
    /// Holds only static attached properties and their callbacks. The Attach and ExpandedItem
    /// callbacks cast their target to Selector, so those two properties must be set on a Selector.
    /// </summary>
    public abstract class DetailsViewBehaviour
    {
        /// <summary>
        /// Marks the host panels this class creates, so later expansions find and reuse them
        /// instead of adding another host.
        /// </summary>
        private class InternalStackPanel : StackPanel
        {
            public InternalStackPanel()
            {
                this.Orientation = Orientation.Vertical;
            }
        }

        public static readonly DependencyProperty TemplateProperty =
            DependencyProperty.RegisterAttached("Template",
                typeof(ControlTemplate), typeof(DetailsViewBehaviour), new PropertyMetadata(null));

        public static readonly DependencyProperty TemplateSelectorProperty =
            DependencyProperty.RegisterAttached("DataTemplateSelector",
                typeof(DataTemplateSelector), typeof(DetailsViewBehaviour), new PropertyMetadata(null));

        /// <summary>
        /// Per-selector store of the details element last built, read back to reuse it or to detach
        /// it from its host.
        /// </summary>
        protected static readonly DependencyProperty TemplateInstanceProperty =
            DependencyProperty.RegisterAttached("TemplateInstance",
                typeof(DependencyObject), typeof(DetailsViewBehaviour), new PropertyMetadata(null));

        public static void SetTemplate(DependencyObject dp, ControlTemplate value)
        {
            dp.SetValue(TemplateProperty, value);
        }

        public static ControlTemplate GetTemplate(DependencyObject dp)
        {
            return (ControlTemplate)dp.GetValue(TemplateProperty);
        }

        public static void SetTemplateSelector(DependencyObject dp, DataTemplateSelector value)
        {
            dp.SetValue(TemplateSelectorProperty, value);
        }

        public static DataTemplateSelector GetTemplateSelector(DependencyObject dp)
        {
            return (DataTemplateSelector)dp.GetValue(TemplateSelectorProperty);
        }

        protected static void SetTemplateInstance(DependencyObject dp, DependencyObject value)
        {
            dp.SetValue(TemplateInstanceProperty, value);
        }

        protected static DependencyObject GetTemplateInstance(DependencyObject dp)
        {
            return (DependencyObject)dp.GetValue(TemplateInstanceProperty);
        }

        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach",
                typeof(bool), typeof(DetailsViewBehaviour), new PropertyMetadata(false, Attach));

        public static void SetAttach(DependencyObject dp, bool value)
        {
            dp.SetValue(AttachProperty, value);
        }

        public static bool GetAttach(DependencyObject dp)
        {
            return (bool)dp.GetValue(AttachProperty);
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so for a bool exactly one branch
        /// runs: false to true registers, true to false removes the shown element.
        /// </summary>
        private static void Attach(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var selector = (Selector)sender;
            bool normalCase = (bool)args.NewValue;
            if (normalCase)
                RegisterEvents(selector, args);

            bool stopCase = (bool)args.OldValue;
            if (stopCase)
                UnregisterEvents(selector, args);
        }

        /// <summary>
        /// Given to the details element as its DataContext each time it is placed; bindings on it
        /// are two-way unless they say otherwise.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty =
            DependencyProperty.RegisterAttached("DataContext", typeof(object), typeof(DetailsViewBehaviour), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static void SetDataContext(DependencyObject dp, object value)
        {
            dp.SetValue(DataContextProperty, value);
        }

        public static object GetDataContext(DependencyObject dp)
        {
            return dp.GetValue(DataContextProperty);
        }

        public static readonly DependencyProperty ExpandedItemProperty =
            DependencyProperty.RegisterAttached("ExpandedItem",
                typeof(object), typeof(DetailsViewBehaviour), new PropertyMetadata(null, OnExpandedItemChanged));

        public static void SetExpandedItem(DependencyObject dp, object value)
        {
            dp.SetValue(ExpandedItemProperty, value);
        }

        public static object GetExpandedItem(DependencyObject dp)
        {
            return dp.GetValue(ExpandedItemProperty);
        }

        private static void RegisterEvents(Selector selector, DependencyPropertyChangedEventArgs args)
        {
        }

        private static void UnregisterEvents(Selector selector, DependencyPropertyChangedEventArgs args)
        {
            // Null means no details element was built yet for this selector. The removed element
            // stays in TemplateInstance and can be reused later.
            var element = (FrameworkElement)GetTemplateInstance(selector);
            if (element != null)
            {
                var panel = element.Parent as Panel;
                if (panel != null)
                    panel.Children.Remove(element);
            }
        }

        private static void OnExpandedItemChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            // Allows one retry: if neither a Panel nor a Border is found, layout is forced and the
            // search runs once more.
            var findVisualTreeElementRepeated = true;

            var selector = (Selector)depObj;

            // With no selection the change is ignored entirely, so any details element already
            // shown stays where it is.
            if (selector.SelectedIndex < 0)
                return;

            Panel parent = null;

            var item = args.NewValue;
            if (item != null)
            {
                // Runs at most twice. If the first pass finds nothing, UpdateLayout is called and
                // the flag cleared. The second pass breaks either at a Panel or at the Border
                // check, which then passes because the flag is false, leaving parent null if
                // neither exists.
                while (true)
                {
                    var container = (Control)selector.ItemContainerGenerator.ContainerFromItem(item);

                    // A Panel found by GetFirstDeep is preferred over a Border.
                    var panel = ObjectExt.GetFirstDeep<DependencyObject>(container, d => VisualTreeHelperExt.GetVisualChildren(d), i => i is Panel) as Panel;
                    if (panel != null)
                    {
                        // Only the last child is checked because a host created here is appended
                        // at the end; reusing it stops repeated expansions from adding new hosts.
                        var lastChild = panel.Children.Count > 0 ? panel.Children[panel.Children.Count - 1] : null;
                        if (lastChild is InternalStackPanel)
                        {
                            parent = (Panel)lastChild;
                        }
                        else
                        {
                            parent = new InternalStackPanel();
                            // Puts the new host in row 1, below row 0, when the panel is a Grid;
                            // other panels ignore the row.
                            parent.SetValue(Grid.RowProperty, 1);
                            panel.Children.Add(parent);
                        }

                        break;
                    }

                    var border = ObjectExt.GetFirstDeep<DependencyObject>(container, d => VisualTreeHelperExt.GetVisualChildren(d), i => i is Border) as Border;
                    if (border != null || findVisualTreeElementRepeated == false)
                    {
                        if (border != null)
                        {
                            if (border.Child is InternalStackPanel)
                            {
                                parent = (Panel)border.Child;
                            }
                            else
                            {
                                // A Border holds one child, so the existing child is detached
                                // first and re-added as the first entry of the new host. The
                                // details element is then added after it.
                                var tempChildren = border.Child;
                                border.Child = null;
                                border.Child = new InternalStackPanel();
                                parent = border.Child as InternalStackPanel;
                                parent.Children.Add(tempChildren);
                            }
                        }
                        break;
                    }

                    selector.UpdateLayout();
                    findVisualTreeElementRepeated = false;
                }
            }

            var oldFrameworkElement = (FrameworkElement)GetTemplateInstance(selector);

            FrameworkElement newFrameworkElement;

            // A template selector takes priority and builds a fresh element on every change,
            // chosen from SelectedItem rather than the expanded item. Otherwise Template is loaded
            // once and the same element is reused afterwards.
            if (GetTemplateSelector(selector) != null)
                newFrameworkElement = (FrameworkElement)GetTemplateSelector(selector).SelectTemplate(selector.SelectedItem, null).LoadContent();
            else if (oldFrameworkElement == null)
                newFrameworkElement = (FrameworkElement)GetTemplate(selector).LoadContent();
            else
                newFrameworkElement = oldFrameworkElement;

            SetTemplateInstance(selector, newFrameworkElement);

            // The old element is taken out of its host before it may be added again, since a
            // reused element cannot have two parents.
            if (oldFrameworkElement != null)
            {
                var oldPanel = oldFrameworkElement.Parent as Panel;
                if (oldPanel != null)
                    oldPanel.Children.Remove(oldFrameworkElement);
            }

            // If the item is null or no host was found, the new element is stored but not placed,
            // so clearing ExpandedItem hides the details.
            if (item != null && parent != null)
            {
                parent.Children.Add(newFrameworkElement);
                // Only a ListBox is scrolled to the expanded item.
                var storage = selector as ListBox;
                if (storage != null)
                    storage.ScrollIntoView(item);
                var realtiveContext = GetDataContext(selector);
                // Set locally, this overrides the item's own DataContext that the element would
                // otherwise inherit from the container.
                newFrameworkElement.DataContext = realtiveContext;
            }
        }
    }
}
