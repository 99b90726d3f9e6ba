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
		/// A PasswordBox cannot be bound: the password is handed to the view model as it is typed.
		/// </summary>
		void comboBox3_PasswordChanged( object sender, RoutedEventArgs e )
		{
			var vm = DataContext as selriFen.WPF_ViewModels.ViewModels.WizardVMs.DBBackupVMs.DBBackupConnectionVM;
			if ( vm != null )
				vm.Password = comboBox3.Password;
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
