/*
 * Code-behind for a help tab whose hyperlink clicks are handled in code by passing the link's
 * address to General.OpenUrl.
 */
namespace selriFen.WPF_View.Views.Workspace
{
    using System.Windows;
    using System.Windows.Controls;
    using IBardCore.Utils;

    /// <summary>
    /// HelpTab.xaml の相互作用ロジック
    /// </summary>
    public partial class HelpTab : UserControl
    {
        #region 初期化
        public HelpTab()
        {
            this.InitializeComponent();
        }
        #endregion



        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Hyperlink with NavigateUri set; its string form is what gets
            // opened.
            string link = ((System.Windows.Documents.Hyperlink)sender).NavigateUri.ToString();
            General.OpenUrl(link);
        }
    }
}
