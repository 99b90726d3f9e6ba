/*
 * Code-behind for a WPF dialog window whose controls are declared in its paired XAML markup.
 */
using System.Windows;

namespace selriFen.WPF_VIEW.DialogBoxes
{
    /// <summary>
    /// Interaction logic for RemoteLogoutWindow.xaml
    /// </summary>
    public partial class RemoteLogoutWindow : Window
    {
       public RemoteLogoutWindow() 
        {
            // Must run first so that XAML-named controls exist before any code uses them.
            InitializeComponent();
        }


		   private void listView1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		   {
               
		   }
	   
	   }
}
