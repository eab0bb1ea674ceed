/*
 * Runs the shell's main window. Initialize stores the application's collaborators, hooks licence
 * loss and shutdown, builds the menu bar and, if the setting asks for it, the explorer, then
 * starts initialization. That initialization runs on a worker thread behind a splash screen. Its
 * result is marshalled back to the UI thread through the Dispatcher, where the browser tree is
 * filled or the window closes. Views live in tab items whose Content is the view itself, so the
 * view reference is what finds a view's tab. Menu entries are built again from callbacks each time
 * a menu opens, and they read the tree's active object or the selected tab's view at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ValleVex.Licensing;
using ValleVex.Logging;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Properties;
using ValleVex.ManagerShell.Utils;
using ValleVex.ManagerShell.Views.ExplorerView;

namespace ValleVex.ManagerShell.Gui
{
    /// <summary>
    /// The shell's main window: title bar, menu, browser tree and the views as tabs, the explorer
    /// among them.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ILogger _logger;
        private readonly CommonLicenseHandler _commonLicenseHandler;
        private readonly MenuFactory _menuFactory = new MenuFactory();
        /// <summary>
        /// The five collaborator fields are null until Initialize sets them. The menu callbacks,
        /// the licence handler and the Closed handler all read them.
        /// </summary>
        private IManagerShell _managerShell;
        private IApplicationInitializer _applicationInitializer;
        private IApplicationMenuBuilder _applicationMenuBuilder;
        private IApplicationOperator _applicationOperator;
        private IApplicationShellSettings _applicationShellSettings;
        private bool _showWaitCursor;

        public MainWindow(ILogger logger, CommonLicenseHandler commonLicenseHandler)
        {
            _logger = logger;
            _commonLicenseHandler = commonLicenseHandler;
            InitializeComponent();
            // _titleBar is created by InitializeComponent, so it can only be linked to the window
            // after that call.
            _titleBar.SetMainWindow(this);
        }

        /// <summary>
        /// Builds the menus and the explorer, then runs the application's initialization on a
        /// worker thread behind the splash screen; the browser tree is filled once it succeeds.
        /// </summary>
        public void Initialize(IManagerShell managerShell, IApplicationInitializer applicationInitializer, IApplicationMenuBuilder applicationMenuBuilder, IApplicationOperator applicationOperator, IApplicationShellSettings applicationShellSettings)
        {
            _managerShell = managerShell;
            _applicationInitializer = applicationInitializer;
            _applicationMenuBuilder = applicationMenuBuilder;
            _applicationOperator = applicationOperator;
            _applicationShellSettings = applicationShellSettings;

            // This title stays while the splash is up. It is replaced by MainFrameTitle only when
            // initialization succeeds.
            Title = applicationShellSettings.MainFrameTitleBeforeInitialization;
            Icon = applicationShellSettings.ApplicationIcon;
            _commonLicenseHandler.ApplicationLicenseLost += OnApplicationLicenseLost;
            // Runs on every close, including the closes after failed initialization and after
            // licence loss.
            Closed += (_, _) => _applicationOperator.OnApplicationShutDown();

            CreateMenus();
            if (Settings.Default.ShowExplorer)
            {
                // The explorer goes in through the shell's AddView like any other view, so it
                // becomes the selected tab.
                var explorer = new ExplorerViewControl();
                explorer.Initialize();
                _managerShell.AddView(explorer);
            }
            // Returns at once. The splash work continues on a worker thread.
            InitializeApplication();
        }

        public void InitializeBrowserTree()
        {
            // The tree control drops its old items first, so calling this again rebuilds the tree
            // from RootNodes.
            browserTreeControl.Initialize(_applicationShellSettings.RootNodes);
        }

        public bool ShowWaitCursor
        {
            get => _showWaitCursor;
            set
            {
                _showWaitCursor = value;
                // A null Cursor clears the window's own cursor, so the inherited default shows
                // again.
                Cursor = value ? Cursors.Wait : null;
            }
        }

        public void AddView(IView view)
        {
            // The tab's Content is the view itself. FindTab matches on this reference.
            var tabItem = new TabItem { Content = view };
            SetTabHeader(tabItem, view);
            _viewTabs.Items.Add(tabItem);
            // Init runs after the tab is in the control, and only then is the tab selected.
            view.Init();
            tabItem.IsSelected = true;
        }

        public void RefreshView(IView view)
        {
            // FindTab uses Single, so a view that has no tab here throws
            // InvalidOperationException.
            SetTabHeader(FindTab(view), view);
        }

        public void ActivateView(IView view)
        {
            FindTab(view).IsSelected = true;
        }

        public void RemoveView(IView view)
        {
            _viewTabs.Items.Remove(FindTab(view));
        }

        /// <summary>
        /// Null when no tab is selected or the selected tab holds no IView. The Edit and Window
        /// menus check for that.
        /// </summary>
        private IView ActiveView => (_viewTabs.SelectedItem as TabItem)?.Content as IView;

        private TabItem FindTab(IView view)
        {
            return _viewTabs.Items.Cast<TabItem>().Single(tabItem => tabItem.Content == view);
        }

        private static void SetTabHeader(TabItem tabItem, IView view)
        {
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            // The header is replaced as a whole, so a refresh picks up both a new image and a new
            // title.
            header.Children.Add(new Image { Source = view.BitmapImage, Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) });
            header.Children.Add(new TextBlock { Text = view.Title });
            tabItem.Header = header;
        }

        private void InitializeApplication()
        {
            // The wait cursor and the splash are set on the UI thread before the worker starts.
            ShowWaitCursor = true;
            _applicationOperator.CreateSplash();
            _applicationOperator.ShowSplash();
            Task.Run(() =>
            {
                try
                {
                    // Dispatcher.Invoke is synchronous. The worker waits until the UI thread has
                    // hidden the splash and filled the tree, so the after-splash step always
                    // starts with the tree filled.
                    var isInitialized = _applicationInitializer.InitializeWhileSplashScreenOnWorkerThread();
                    Dispatcher.Invoke(() => OnInitializedWhileSplashScreen(isInitialized));
                    if (isInitialized)
                    {
                        _applicationInitializer.InitializeAfterSplashScreenOnWorkerThread();
                    }
                }
                catch (Exception exception)
                {
                    // An exception from either step, even one thrown after the tree was filled, is
                    // logged and then closes the window.
                    _logger.Error(exception.Message, exception);
                    Dispatcher.Invoke(() =>
                    {
                        _applicationOperator.HideSplash();
                        MessageBox.Show(this, exception.Message, Properties.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                        Close();
                    });
                }
            });
        }

        private void OnInitializedWhileSplashScreen(bool isInitialized)
        {
            // The splash is hidden and the wait cursor cleared whether or not initialization
            // succeeded.
            _applicationOperator.HideSplash();
            ShowWaitCursor = false;
            if (!isInitialized)
            {
                // The Closed handler registered in Initialize then calls OnApplicationShutDown.
                Close();
                return;
            }
            Title = _applicationShellSettings.MainFrameTitle;
            InitializeBrowserTree();
        }

        private void OnApplicationLicenseLost()
        {
            // The licence poller may raise this off the UI thread.
            Dispatcher.Invoke(() =>
            {
                // Invoke holds the raising thread until the user confirms and the window has
                // closed.
                MessageBox.Show(this, Properties.Resources.APPLICATION_LICENSE_LOST_APPLICATION_WILL_CLOSE, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                // IgnoreCanClose closes the views without asking them, unlike Close All in the
                // Window menu, which uses CheckCanClose.
                _managerShell.CloseAllViews(CloseViewsMode.IgnoreCanClose);
                Close();
            });
        }

        private void CreateMenus()
        {
            // The Func reads the tree's selection only when a menu opens, not when the menus are
            // built.
            var activeTreeObject = new Func<ITreeObject>(() => browserTreeControl.ActiveTreeObject);
            // The shell puts a separator and Exit after whatever file items the application
            // supplies.
            AddDropDownMenu(Properties.Resources.FILE, () => _applicationMenuBuilder.CreateFileMenuItems(activeTreeObject())
                .Concat(new[] { ShellMenuItem.Separator, new ShellMenuItem(Properties.Resources.EXIT, Close) }));
            AddDropDownMenu(Properties.Resources.EDIT, CreateEditMenuItems);
            AddDropDownMenu(Properties.Resources.VIEW, () => _applicationMenuBuilder.CreateViewMenuItems());
            AddDropDownMenu(Properties.Resources.REPORT, () => _applicationMenuBuilder.CreateReportMenuItems(activeTreeObject()));
            AddDropDownMenu(Properties.Resources.EXPORT, () => _applicationMenuBuilder.CreateExportMenuItems(activeTreeObject()));
            AddDropDownMenu(Properties.Resources.IMPORT, () => _applicationMenuBuilder.CreateImportMenuItems(activeTreeObject()));
            // Custom menus sit between Import and Window, in the order the builder returns them.
            foreach (var shellMenu in _applicationMenuBuilder.CreateCustomMenus())
            {
                AddCustomMenu(shellMenu);
            }
            AddDropDownMenu(Properties.Resources.WINDOW, CreateWindowMenuItems);
            AddDropDownMenu(Properties.Resources.HELP, () => _applicationMenuBuilder.CreateHelpMenuItems()
                .Concat(new[] { ShellMenuItem.Separator, new ShellMenuItem(Properties.Resources.ABOUT, _applicationOperator.ShowAbout) }));
        }

        /// <summary>
        /// The items are made each time the menu opens, so they follow the active tree object and
        /// view. A disabled empty entry stands in while there are none, since a menu without items
        /// does not open.
        /// </summary>
        private MenuItem AddDropDownMenu(string text, Func<IEnumerable<ShellMenuItem>> createShellMenuItems)
        {
            var menu = new MenuItem { Header = text };
            menu.Items.Add(string.Empty);
            menu.SubmenuOpened += (_, _) => _menuFactory.FillDropDownMenu(menu, createShellMenuItems().DefaultIfEmpty(new ShellMenuItem(string.Empty)));
            _menu.Items.Add(menu);
            return menu;
        }

        private void AddCustomMenu(ShellMenu shellMenu)
        {
            MenuItem menu;
            if (shellMenu.HasSubMenuCreator)
            {
                // A custom drop-down receives the active view rather than the active tree object.
                menu = AddDropDownMenu(shellMenu.Text, () => shellMenu.CreateShellMenuItems(ActiveView));
            }
            else
            {
                menu = new MenuItem { Header = shellMenu.Text };
                menu.Click += (_, _) => shellMenu.OnShellMenuItemClick(ActiveView);
                _menu.Items.Add(menu);
            }
            // Only a right-aligned menu gets a dock setting. The others keep the menu bar's
            // default placement.
            if (shellMenu is AlignedShellMenu { Alignment: AlignedShellMenuAlignement.Right })
            {
                DockPanel.SetDock(menu, Dock.Right);
            }
        }

        private IEnumerable<ShellMenuItem> CreateEditMenuItems()
        {
            // The view is read once, when the menu opens. Each entry is enabled only when a view
            // is active and reports the action as possible.
            var view = ActiveView;
            return new[]
            {
                new ShellMenuItem(Properties.Resources.CUT, () => view.OnCut(), view != null && view.IsCutPossible, ResourceImages.Cut),
                new ShellMenuItem(Properties.Resources.COPY, () => view.OnCopy(), view != null && view.IsCopyPossible, ResourceImages.Copy),
                new ShellMenuItem(Properties.Resources.PASTE, () => view.OnPaste(), view != null && view.IsPastePossible, ResourceImages.Paste),
                new ShellMenuItem(Properties.Resources.DELETE, () => view.OnDelete(), view != null && view.IsDeletePossible, ResourceImages.Delete)
            };
        }

        private IEnumerable<ShellMenuItem> CreateWindowMenuItems()
        {
            // Close applies to the view that was active when the menu opened. Close All lets each
            // view refuse through CheckCanClose.
            var view = ActiveView;
            return new[]
            {
                new ShellMenuItem(Properties.Resources.CLOSE, () => view.FireCloseRequested(), view != null),
                new ShellMenuItem(Properties.Resources.CLOSE_ALL, () => _managerShell.CloseAllViews(CloseViewsMode.CheckCanClose))
            };
        }
    }
}
