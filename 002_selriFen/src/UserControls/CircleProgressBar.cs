using System.Windows.Controls;

namespace selriFen.UserControls
{
    /// <summary>
    /// The status tab's gauge of the account's used space (StatusTab binds its Value). Shown with the
    /// theme's progress bar look; the round drawing of the lost theme is not rewritten.
    /// </summary>
    public class CircleProgressBar : ProgressBar
    {
    }
}
