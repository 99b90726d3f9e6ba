using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WpfUtil.Helpers
{
    /// <summary>
    /// Walks the visual tree up and down.
    /// </summary>
    public static class VisualTreeHelperExt
    {
        /// <summary>The direct visual children of the element.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject element)
        {
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
                yield return VisualTreeHelper.GetChild(element, i);
        }

        /// <summary>All visual descendants of type T, depth first.</summary>
        public static IEnumerable<T> GetDescendants<T>(this DependencyObject element) where T : DependencyObject
        {
            foreach (DependencyObject child in GetVisualChildren(element))
            {
                if (child is T match)
                    yield return match;
                foreach (T descendant in GetDescendants<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>The first visual descendant of type T, or null.</summary>
        public static T GetDescendant<T>(DependencyObject element) where T : DependencyObject
        {
            foreach (T descendant in GetDescendants<T>(element))
                return descendant;
            return null;
        }

        /// <summary>The nearest visual ancestor of type T, or null.</summary>
        public static T GetAscestor<T>(DependencyObject element) where T : DependencyObject
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T match)
                    return match;
            }
            return null;
        }
    }
}
