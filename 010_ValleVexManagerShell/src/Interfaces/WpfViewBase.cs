/*
 * Base class for views: a UserControl that implements IView with default behaviour that subclasses
 * override. Its Fire methods raise the events that ManagerShell subscribes to in AddView, so a
 * view asks for activation, closing or a refresh and the shell carries it out. LoadedOnce gives a
 * single hook after the first Loaded. Size hints are taken from the control's Width and Height
 * plus fixed margins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ValleVex.ManagerShell.Gui;
using ValleVex.Wpf.Extensions;
using System.Drawing;

namespace ValleVex.ManagerShell.Interfaces
{
    public class WpfViewBase : UserControl, IView
    {
        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control re-enters the visual
        /// tree, so this flag lets LoadedOnce fire only the first time.
        /// </summary>
        private bool _hasBeenInitialized;
        


        public Window Window { get; set; }

        /// <summary>
        /// The icon is converted from the Icon property on each read; with the default 1×1 bitmap,
        /// ResourceImage builds it from the bitmap.
        /// </summary>
        public Icon WindowIcon => Icon.Icon;

        public virtual BitmapImage BitmapImage => null;

        /// <summary>
        /// The Bitmap converts implicitly to ResourceImage, and a new one is created on each read.
        /// </summary>
        protected virtual ResourceImage Icon => new Bitmap(1, 1);

        public virtual void Init() {}

        public event Action<IView> PropertiesChanged;
        public event Action<IView> ActivateRequested;
        public event Action<IView> Closing;
        public event Action LoadedOnce;

        public void FireActivateRequested()
        {
            ActivateRequested?.Invoke(this);
        }

        public event Func<IView, CloseResult> CloseRequested;
        public event Action<IView> CloseRequestedIgnoreCanClose;

        public CloseResult FireCloseRequested()
        {
            // With no subscriber, such as a view never added to the shell, the result is
            // Cancelled.
            return CloseRequested?.Invoke(this) ?? CloseResult.Cancelled;
        }

        public void FireCloseRequestedIgnoringCanClose()
        {
            CloseRequestedIgnoreCanClose?.Invoke(this);
        }

        public virtual void OnClosing() {}

        /// <summary>
        /// Preferred and minimum sizes are the same unless a subclass overrides one of them.
        /// </summary>
        public virtual void GetPrefSize(out int width, out int height)
        {
            width = CalculateWidth();
            height = CalculateHeight();
        }

        public virtual void GetMinSize(out int width, out int height)
        {
            width = CalculateWidth();
            height = CalculateHeight();
        }

        private int CalculateWidth()
        {
            // An unset Width is NaN, which gives 310; Width 400 gives 410.
            return double.IsNaN(Width) ? 310 : Convert.ToInt32(Width + 10);
        }

        private int CalculateHeight()
        {
            // An unset Height gives 335, and Height 300 also gives 335, since 35 is added.
            return double.IsNaN(Height) ? 335 : Convert.ToInt32(Height + 35);
        }

        public virtual bool CanClose() => true;

        public virtual bool AllowViewToMaximizeAndResize => true;

        public virtual string Title => string.Empty;

        public WpfViewBase()
        {
            Loaded += WpfViewBase_Loaded;
        }

        private void WpfViewBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasBeenInitialized)
            {
                return;
            }
            _hasBeenInitialized = true;
            FireLoadedOnce();
        }

        private void FireLoadedOnce()
        {
            LoadedOnce?.Invoke();
        }

        public void FirePropertiesChanged()
        {
            PropertiesChanged?.Invoke(this);
        }

        public void FireClosing()
        {
            Closing?.Invoke(this);
        }

        /// <summary>
        /// Tab views are hosted inside MainWindow; any other mode gives the view its own
        /// StandaloneViewWindow.
        /// </summary>
        public virtual ViewMode ViewMode => ViewMode.Tab;

        public virtual bool IsCopyPossible => false;

        public virtual bool IsPastePossible => false;

        public virtual bool IsCutPossible => false;

        public virtual bool IsDeletePossible => false;

        public virtual void OnPaste() {}

        public virtual void OnCopy() {}

        public virtual void OnDelete() {}

        public virtual void OnCut() {}

        /// <summary>
        /// When true, CloseView reports Closed but keeps the view open and registered.
        /// </summary>
        public virtual bool IsPermanentlyOpen => false;
    }
}
