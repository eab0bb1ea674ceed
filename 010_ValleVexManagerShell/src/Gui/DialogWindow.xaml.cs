/*
 * Hosts a dialog control inside a window and shapes the window around it. The constructor records,
 * for each supported DialogButtons value, which XAML buttons to show and which act as default or
 * cancel. SetDialogControl then places the control, copies its title, icon, size and style
 * settings onto the window, and reveals the buttons recorded for its DialogButtons value. The
 * control closes the window by raising CloseRequested, which sets DialogResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Interfaces.DialogImplementations;
using ValleVex.Wpf.Extensions;
// ReSharper disable UnusedMember.Local

namespace ValleVex.ManagerShell.Gui
{
    public partial class DialogWindow
    {
        public DialogWindow()
        {
            // Must run before SetupButtonConfigurations, because the named button fields are only
            // assigned by InitializeComponent.
            InitializeComponent();
            SetupButtonConfigurations();
        }

        /// <summary>
        /// Registers each key once, since ForButtons uses Dictionary.Add, which throws on a
        /// duplicate key.
        /// </summary>
        private void SetupButtonConfigurations()
        {
            // ShowNoButtons leaves the configuration empty, so SetupDialogButtons reveals nothing
            // for this value.
            ForButtons(DialogButtons.None).ShowNoButtons();
            ForButtons(DialogButtons.Close).CancelButtonIs(_closeButton);
            ForButtons(DialogButtons.OkCancel).DefaultButtonIs(_okButton).CancelButtonIs(_cancelButton);
            ForButtons(DialogButtons.Cancel).CancelButtonIs(_cancelButton);
            ForButtons(DialogButtons.YesNoCancel).DefaultButtonIs(_yesButton).CancelButtonIs(_cancelButton).OtherButtonsAre(_noButton);
        }

        /// <summary>
        /// Subscribes to CloseRequested on every call, so it is meant to be called once per window
        /// before it is shown.
        /// </summary>
        public void SetDialogControl(DialogControlBase dialogControl)
        {
            _dialogControl = dialogControl;
            SetupContent();
            SetupWindow();
            SetupDialogButtons();
        }

        private void SetupContent()
        {
            _contentControl.Content = _dialogControl;
            _dialogControl.CloseRequested += OnCloseRequested;
            // Uses the control's DataContext so bindings in the window, such as the button area,
            // resolve against the same object as the control.
            DataContext = _dialogControl.DataContext;
        }

        private void SetupWindow()
        {
            if (_dialogControl.Icon is not null)
            {
                Icon = _dialogControl.Icon;
            }

            Title = _dialogControl.Title;

            if (_dialogControl.UseTransparentBackground)
            {
                Background = System.Windows.Media.Brushes.Transparent;
                AllowsTransparency = true;
            }

            if (!_dialogControl.IsDialogButtonsSeparatorVisible)
            {
                _separator.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The window is sized to the control plus room for its frame and buttons, e.g. a
            // 400x300 control gives a 450x400 window. Height and Width are read before being reset
            // to NaN, which lets the control stretch with the resized window.
            if (_dialogControl.WindowStyle == Interfaces.WindowStyle.Resizeable)
            {
                ResizeMode = ResizeMode.CanResize;
                SizeToContent = SizeToContent.Manual;
                Height = _dialogControl.Height + 100;
                Width = _dialogControl.Width + 50;
                _dialogControl.Height = double.NaN;
                _dialogControl.Width = double.NaN;
                MinWidth = _dialogControl.MinWidth + 50;
                MinHeight = _dialogControl.MinHeight + 100;
            }

            // Drops the frame and the grid margin, so the control fills the whole client area.
            if (_dialogControl.WindowStyle == Interfaces.WindowStyle.None)
            {
                this.WindowStyle = System.Windows.WindowStyle.None;
                ContentControlGrid.Margin = new Thickness(0);
            }

            if (_dialogControl.WindowStyle == Interfaces.WindowStyle.NoTitleBar)
            {
                this.WindowStyle = System.Windows.WindowStyle.None;
                ResizeMode = ResizeMode.CanResize;
            }
        }

        private void SetupDialogButtons()
        {
            // The indexer throws KeyNotFoundException for any DialogButtons value not registered
            // in SetupButtonConfigurations.
            DialogWindowButtonsConfiguration dialogWindowButtonsConfiguration = _dialogButtonsEnumToButtonConfigurationDictionary[_dialogControl.DialogButtons];
            // Buttons are only ever made visible here, never hidden. When a default button is set,
            // the Let lambda shows it and marks it IsDefault so Enter activates it.
            dialogWindowButtonsConfiguration.DefaultButton?.Let(x =>
                                            {
                                                x.Visibility = System.Windows.Visibility.Visible;
                                                x.IsDefault = true;
                                            });
            dialogWindowButtonsConfiguration.CancelButton?.Let(x =>
                                            {
                                                x.Visibility = System.Windows.Visibility.Visible;
                                                x.IsCancel = true;
                                            });
            dialogWindowButtonsConfiguration.OtherButtons.ToList().ForEach(b => b.Visibility = System.Windows.Visibility.Visible);
        }

        /// <summary>
        /// For a window shown with ShowDialog, assigning DialogResult also closes it.
        /// </summary>
        private void OnCloseRequested(IDialogControl dialogControl, bool dialogResult)
        {
            DialogResult = dialogResult;
        }

        private DialogWindowButtonsConfiguration ForButtons(DialogButtons buttons)
        {
            DialogWindowButtonsConfiguration dialogWindowButtonsConfiguration = new DialogWindowButtonsConfiguration();
            _dialogButtonsEnumToButtonConfigurationDictionary.Add(buttons, dialogWindowButtonsConfiguration);
            return dialogWindowButtonsConfiguration;
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Only when the control asks for it and validation fails: a popup is shown next to the
            // OK button, and the event is marked handled so later handlers of this click do not
            // act on it.
            if (_dialogControl.IsOkButtonToolTipVisibleWhenNotValid && !this.IsValid())
            {
                ValleVex.Wpf.Controls.ValidationMessaging.ValidationMessage.ShowPopup(_okButton, 3000);
                e.Handled = true;
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Clears any validation popup still anchored to the OK button.
            ValleVex.Wpf.Controls.ValidationMessaging.ValidationMessage.HidePopupIfOpen(_okButton);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Null-conditional because Loaded can fire before SetDialogControl has supplied a
            // control.
            _dialogControl?.ElementToFocusOnLoad?.FocusLikeChuckNorris();
        }

        private readonly Dictionary<DialogButtons, DialogWindowButtonsConfiguration> _dialogButtonsEnumToButtonConfigurationDictionary = new Dictionary<DialogButtons, DialogWindowButtonsConfiguration>();
        private DialogControlBase _dialogControl;
        /// <summary>
        /// Fluent builder: DefaultButtonIs and CancelButtonIs return the same instance for
        /// chaining, while OtherButtonsAre and ShowNoButtons end the chain.
        /// </summary>
        private class DialogWindowButtonsConfiguration
        {
            public System.Windows.Controls.Button DefaultButton { get; private set; }

            public System.Windows.Controls.Button CancelButton { get; private set; }

            // ReSharper disable once MemberCanBePrivate.Local
            public IEnumerable<System.Windows.Controls.Button> OtherButtons => _otherButtons;

            private readonly List<System.Windows.Controls.Button> _otherButtons = new List<System.Windows.Controls.Button>();

            public DialogWindowButtonsConfiguration DefaultButtonIs(System.Windows.Controls.Button defaultButton)
            {
                DefaultButton = defaultButton;
                return this;
            }

            public DialogWindowButtonsConfiguration CancelButtonIs(System.Windows.Controls.Button cancelButton)
            {
                CancelButton = cancelButton;
                return this;
            }

            public void ShowNoButtons()
            {
            }

            /// <summary>
            /// Appends, so repeated calls accumulate buttons rather than replacing them.
            /// </summary>
            public void OtherButtonsAre(params System.Windows.Controls.Button[] otherButtons)
            {
                _otherButtons.AddRange(otherButtons);
            }
        }
    }
}
