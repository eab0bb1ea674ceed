/*
 * Window abstraction that holds a ServerSettingsViewModel and offers show, hide, close and its
 * parent Window.
 */
using System.Windows;

namespace Atlas.Um.TeamServerAdministration.Settings
{
    public interface IServerSettingsWindow
    {
        ServerSettingsViewModel ViewModel { get; set; }

        void Show();

        void Hide();

        void Close();

        Window GetParentWindow();
    }
}
