/*
 * Code-behind for the settings edit dialog: fills the hour and minute pickers and exposes
 * DataContext as a typed view model.
 */
namespace Atlas.Um.TeamServerAdministration.EditServerSettings
{
  public partial class EditServerSettingsControl : UmIconWindow
  {
    public EditServerSettingsControl()
    {
      InitializeComponent();
      AddTimeSelections();
    }

    private void AddTimeSelections()
    {
      // The "0#" format pads to two digits, giving hours 00 to 23 and minutes in steps of five
      // from 00 to 55 (i = 11 gives 55).
      for (int i = 0; i < 24; i++)
      {
        Hours.Items.Add(i.ToString("0#"));
      }
      for (int i = 0; i < 12; i++)
      {
        Minutes.Items.Add((i * 5).ToString("0#"));
      }
    }

    public EditServerSettingsViewModel ViewModel 
    {
      // The cast throws if DataContext holds another type.
      get { return (EditServerSettingsViewModel) DataContext; }
      set { DataContext = value; } 
    }
  }
}
