using System.Windows;

namespace selriFen.WPF_View.Views.Wizards.DBBackupWizard
{
	/// <summary>
	/// Interaction logic for AddDatabasePathsTab.xaml
	/// </summary>
	public partial class AddDatabasePathsTab
	{
		public AddDatabasePathsTab( )
		{
			InitializeComponent( );

			
		}


		/// <summary>
		/// The link shows only while the server list is empty, so the combo box narrows to leave it
		/// room.
		/// </summary>
		void LinkLabel_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			bool isActive = ( bool )e.NewValue;
			if ( isActive )
			{
				ServersListComboBox.Width = 100;
			}
			else
			{
				// 208 matches the width set in the XAML.
				ServersListComboBox.Width = 208;
			}
		}
	}
}
