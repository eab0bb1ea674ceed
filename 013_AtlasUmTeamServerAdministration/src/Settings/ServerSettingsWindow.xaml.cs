/*
 * Code-behind for the main window. It takes its title from the globals and implements
 * IServerSettingsWindow by forwarding Show, Hide and Close to Window. The view model is held as
 * DataContext.
 */
using System.Windows;
using ValleVex.Wpf.Extensions;
using Atlas.Um.Bul.Common;

namespace Atlas.Um.TeamServerAdministration.Settings
{
	public partial class ServerSettingsWindow : UmIconWindow, IServerSettingsWindow
	{
		public ServerSettingsWindow(IGlobals globals)
		{
			InitializeComponent();
      Title = globals.TeamServerNameWithVersionAndSuffix;
		}

		public ServerSettingsViewModel ViewModel 
    { 
      set { DataContext = value; } 
      get { return (ServerSettingsViewModel) DataContext; }
    }

    public Window GetParentWindow()
    {
      // Returns the window that contains this element. The presenter uses it as owner for dialogs
      // and as the invoke handler's target.
      return DependencyObjectExtensions.GetParentWindow(this);
    }
		
    void IServerSettingsWindow.Show()
		{
			Show();
		}

    void IServerSettingsWindow.Hide()
    {
      Hide();
    }
    
    void IServerSettingsWindow.Close()
		{
			Close();
		}
	}
}
