namespace ValleVex.ManagerShell.Dialogs.ErrorHandling
{
	/// <summary>
	/// Interaction logic for ErrorHandlerDialog.xaml
	/// </summary>
	public partial class ErrorHandlerDialog
	{
		/// <summary>
		/// All window content is defined in the XAML.
		/// </summary>
		public ErrorHandlerDialog()
		{
			this.InitializeComponent();
		}
	}
}
