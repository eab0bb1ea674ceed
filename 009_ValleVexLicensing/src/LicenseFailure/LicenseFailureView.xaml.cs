/*
 * WPF window whose ViewModel property reads and writes its DataContext, so XAML bindings resolve
 * against that view model.
 */
namespace ValleVex.Licensing.LicenseFailure
{
    using System.Windows;

    public partial class LicenseFailureView : Window
    {
        public LicenseFailureView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the ViewModel
        /// </summary>
        public LicenseFailureViewModel ViewModel
        {
            // The as cast yields null when DataContext is unset or holds another type.
            get => DataContext as LicenseFailureViewModel;
            set => DataContext = value;
        }
    }
}
