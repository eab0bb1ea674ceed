/*
 * Contract for content shown in a shell dialog. It supplies the window's title, icon, style,
 * buttons and background choice and says whether it may close. It raises CloseRequested with
 * itself and a bool result, and offers hook methods for activation and closing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface IDialogControl
    {
        Guid? OwnerEntityId { get; set; }
        bool UseTransparentBackground { get; }
        WindowStyle WindowStyle { get; }
        string Title { get; }
        void RequestClose(bool dialogResult);
        event Action<IDialogControl, bool> CloseRequested;
        BitmapImage Icon { get; }
        DialogButtons DialogButtons { get; }
        bool IsDialogButtonsSeparatorVisible { get; }
        bool IsAllowedToClose { get; }

        void OnClosing();
        void OnActivated(object sender, EventArgs e);
        void PreviewOnClosing(object sender, CancelEventArgs e);
    }
}
