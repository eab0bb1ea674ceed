namespace ValleVex.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    ///     Interaction logic for DialogButtons.xaml.
    /// </summary>
    public partial class DialogButtons
    {
        /// <summary>
        ///     Identifies the CancelCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register(
                nameof(CancelCommand),
                typeof(ICommand),
                typeof(DialogButtons),
                new FrameworkPropertyMetadata(
                    null,
                    CancelCommandPropertyChanged));

        /// <summary>
        ///     Identifies the OkCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty OkCommandProperty =
            DependencyProperty.Register(
                nameof(OkCommand),
                typeof(ICommand),
                typeof(DialogButtons),
                new FrameworkPropertyMetadata(
                    null,
                    OkCommandPropertyChanged));

        /// <summary>
        ///     Identifies the SeparatorVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty SeparatorVisibilityProperty =
            DependencyProperty.Register(
                nameof(SeparatorVisibility),
                typeof(Visibility),
                typeof(DialogButtons),
                new FrameworkPropertyMetadata(
                    Visibility.Visible,
                    SeparatorVisibilityPropertyChanged));

        /// <summary>
        ///     Initializes a new instance of the <see cref="DialogButtons"/> class.
        /// </summary>
        public DialogButtons()
        {
            // This must stay the first step, because the changed callbacks dereference separator,
            // okButton and cancelButton, which are null until it runs.
            this.InitializeComponent();
        }

        /// <summary>
        ///     Gets or sets the command to execute Cancel.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // This defaults to null until the host sets it, and the Cancel button then has no
                // command and stays enabled.
                return (ICommand)this.GetValue(CancelCommandProperty);
            }

            set
            {
                // Bindings, styles and XAML attributes call SetValue directly and skip this
                // setter, so logic for a new command belongs in CancelCommandPropertyChanged.
                this.SetValue(CancelCommandProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets the command to execute OK.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return (ICommand)this.GetValue(OkCommandProperty);
            }

            set
            {
                // As with CancelCommand, this setter is bypassed by bindings, so any extra
                // handling belongs in OkCommandPropertyChanged.
                this.SetValue(OkCommandProperty, value);
            }
        }

        /// <summary>
        ///     Gets or sets the visibility of the separator.
        /// </summary>
        public Visibility SeparatorVisibility
        {
            get
            {
                // The unboxing cannot fail, since the property is registered as Visibility with a
                // non-null default.
                return (Visibility)this.GetValue(SeparatorVisibilityProperty);
            }

            set
            {
                // Visible is both the registered default and the separator's own default, so
                // leaving this unset never runs the changed callback and the line stays shown.
                this.SetValue(SeparatorVisibilityProperty, value);
            }
        }

        /// <summary>
        ///     Applies a changed SeparatorVisibility to the separator of
        ///     the <see cref="DialogButtons"/> class.
        /// </summary>
        private static void SeparatorVisibilityPropertyChanged(
            DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            ((DialogButtons)source).separator.Visibility = (Visibility)e.NewValue;
        }

        /// <summary>
        ///     Applies a changed OkCommand to the OK button of
        ///     the <see cref="DialogButtons"/> class.
        /// </summary>
        private static void OkCommandPropertyChanged(
            DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            ((DialogButtons)source).okButton.Command = (ICommand)e.NewValue;
        }

        /// <summary>
        ///     Applies a changed CancelCommand to the Cancel button of
        ///     the <see cref="DialogButtons"/> class.
        /// </summary>
        private static void CancelCommandPropertyChanged(DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            ((DialogButtons)source).cancelButton.Command = (ICommand)e.NewValue;
        }
    }
}
