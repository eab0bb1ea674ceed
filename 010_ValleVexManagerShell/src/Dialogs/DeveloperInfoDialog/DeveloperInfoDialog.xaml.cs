/*
 * Code-behind for a dialog window that builds its XAML-defined content when constructed and closes
 * itself when its close handler fires.
 */
namespace ValleVex.ManagerShell.Dialogs.DeveloperInfoDialog
{
	using System.Windows;

	/// <summary>
	/// Interaction logic for DeveloperInfoDialog.xaml
	/// </summary>
	public partial class DeveloperInfoDialog
	{
		public DeveloperInfoDialog()
		{
			this.InitializeComponent();
		}

		private void OnCloseClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
	}
}
