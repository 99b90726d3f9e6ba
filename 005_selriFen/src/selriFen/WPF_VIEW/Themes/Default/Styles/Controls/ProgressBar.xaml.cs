/*
 * Registers the two used-space storyboards with Theme.Options the first time a progress shape
 * loads.
 */
using System.Windows;
using WpfThemes;
namespace selriFen.WPF_VIEW.Themes.Default.Styles.Controls
{
    public partial class ProgressBar
    {
        /// <summary>
        /// Set after the first registration; Loaded can fire again when an element re-enters the
        /// tree, and this flag keeps the storyboards from being added twice.
        /// </summary>
        bool progressShapeLoaded = false;
        private void ProgressShape_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!progressShapeLoaded)
            {
                var storyboard1 = (System.Windows.Media.Animation.Storyboard)((System.Windows.FrameworkElement)sender).FindResource("UsedSpaceProgressBarStoryboard1");
                var storyboard2 = (System.Windows.Media.Animation.Storyboard)((System.Windows.FrameworkElement)sender).FindResource("UsedSpaceProgressBarStoryboard2");
                Theme.Options.AddStroyboardHandle(null, storyboard1);
                Theme.Options.AddStroyboardHandle(null, storyboard2);
                progressShapeLoaded = true;
            }
        }
    }
}
