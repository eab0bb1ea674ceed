/*
 * Base control for content hosted in a dialog window: subclasses override the appearance
 * properties and hooks. The host window wires its Activated event to OnActivated and its Closing
 * event to PreviewOnClosing, as ManagerShell.ShowDialog does. IsAllowedToClose gates both the
 * window's own close and RequestClose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Interfaces.DialogImplementations
{
    public class DialogControlBase : UserControl, IDialogControl
    {
        public Window Window { get; set; }

        public Guid? OwnerEntityId { get; set; }

        public UIElement ElementToFocusOnLoad { get;set;}

        /// <summary>
        /// Set at the first activation and never reset, so OnActivatedOnce runs once per control
        /// instance, even if the control is later shown in another window.
        /// </summary>
        private bool _isActivatedOnce = false;

        public DialogControlBase()
        {
        }

        /// <summary>
        /// This is not declared abstract to not break existing implementations
        /// But if you're creating a new implementation you'd better remember to override this method
        /// </summary>
        public virtual DialogButtons DialogButtons { get { return DialogButtons.OkCancel; } }

        public virtual string Title { get { return ""; } }

        public virtual BitmapImage Icon { get { return null; } }
        
        public virtual bool IsDialogButtonsSeparatorVisible => false;

        public virtual bool UseTransparentBackground => false;

        public virtual WindowStyle WindowStyle => WindowStyle.Default;

        /// <summary>
        /// Subscribed to Window.Activated, which fires every time the window gains focus; the flag
        /// reduces this to a single call.
        /// </summary>
        public void OnActivated(object sender, EventArgs e)
        {
            if (_isActivatedOnce)
            {
                return;
            }
            _isActivatedOnce = true;
            OnActivatedOnce();
        }

        public virtual void OnActivatedOnce() {}

        /// <summary>
        /// While closing is not allowed, the window's close is cancelled and OnClosing is skipped;
        /// OnClosing runs only when the close goes ahead.
        /// </summary>
        public virtual void PreviewOnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsAllowedToClose)
            {
                e.Cancel = true;
                return;
            }
            OnClosing();
        }

        public virtual void OnClosing() {}

        public virtual bool IsOkButtonToolTipVisibleWhenNotValid => true;

        public virtual bool IsAllowedToClose => true;

        public event Action<IDialogControl,bool> CloseRequested;

        /// <summary>
        /// When closing is not allowed, the request is dropped without notice; otherwise the host
        /// that subscribed to CloseRequested decides how to close, and with no subscriber nothing
        /// happens.
        /// </summary>
        public void RequestClose(bool dialogResult)
        {
            if (!IsAllowedToClose)
            {
                return;
            }
            FireCloseRequested(dialogResult);
        }

        private void FireCloseRequested(bool dialogResult)
        {
            CloseRequested?.Invoke(this, dialogResult);
        }
    }
}
