/*
 * Extends the text column so bound doubles are shown as formatted strings and validated as
 * numbers. The constructor builds one Binding whose converter chains an optional user converter
 * with a double-to-string converter. The dependency properties below then change that binding or
 * those converters in place rather than replacing them. DoublePath supplies the binding path,
 * ClipboardBindingPath a separate clipboard binding, and CustomValidationRules is mirrored into
 * the binding's validation rules as items are added or removed.
 */
using System.Collections.ObjectModel;
using ValleVex.Wpf.Converters;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ValleVex.Wpf.Validation.XamlRules;
using System.Collections.Specialized;

namespace ValleVex.Wpf.Controls
{
    public class DoubleDataGridTextColumn : DataGridTextColumn
    {
        /// <summary>
        /// Shared with the NrOfDecimals and ShowFixedNumberOfDecimals callbacks, which change its
        /// settings after the binding exists.
        /// </summary>
        private readonly DoubleToStringConverter _doubleToStringConverter;
        /// <summary>
        /// The aggregate keeps this wrapper instance, so assigning a different ValueConverter needs
        /// no new binding.
        /// </summary>
        private readonly ValueConverterWrapper _valueConverterWrapper;

        public DoubleDataGridTextColumn()
        {
            // Three decimals matches the NrOfDecimals default; the change callback does not run
            // for a default value, so without this the two could disagree.
            _doubleToStringConverter = new DoubleToStringConverter {NrOfDecimals = 3};
            _valueConverterWrapper = new ValueConverterWrapper();

            var aggregateValueConverter = new AggregateValueConverter
            {
                _valueConverterWrapper,
                _doubleToStringConverter
            };
         
            // No Path is set here; the binding targets the row item itself until DoublePath is
            // assigned.
            var binding = new Binding()
            {
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true,
                NotifyOnValidationError = true,
                ValidatesOnDataErrors = true,
                ValidationRules = { new DoubleValidationRule() { AllowEmptyString = false} },
                Converter = aggregateValueConverter
            };

            this.Binding = binding;

            // The metadata default is one collection shared by every column; assigning a fresh one
            // gives each column its own and, through the change callback, subscribes this column
            // to it.
            CustomValidationRules = new System.Collections.ObjectModel.ObservableCollection<ValidationRule>();
        }

        void OnValidationRuleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Cast because the base exposes Binding as BindingBase; the constructor sets a
            // Binding.
            var currentBinding = (Binding)Binding;

            // Only Add and Remove are mirrored; other collection actions leave the binding's rules
            // as they are.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                AddValidationRules(currentBinding, e);

            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                RemoveValidationRules(currentBinding, e);
            }
        }

        void RemoveValidationRules(Binding binding, NotifyCollectionChangedEventArgs e)
        {
            foreach (ValidationRule rule in e.OldItems)
            {
                binding.ValidationRules.Remove(rule);
            }
        }

        void AddValidationRules(Binding binding, NotifyCollectionChangedEventArgs e)
        {
            foreach (ValidationRule rule in e.NewItems)
            {
                binding.ValidationRules.Add(rule);
            }
        }

        /// <summary>
        /// Path of the double on the row item; applied to the existing binding rather than creating
        /// a new one.
        /// </summary>
        public static readonly DependencyProperty DoublePathProperty =
            DependencyProperty.Register(
                "DoublePath",
                typeof(string),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(null, OnDoublePathPropertyChanged));


        public string DoublePath
        {
            get { return (string)GetValue(DoublePathProperty); }
            set { SetValue(DoublePathProperty, value); }
        }

        private static void OnDoublePathPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleDataGridTextColumn = (DoubleDataGridTextColumn)source;

            ((Binding)doubleDataGridTextColumn.Binding).Path = new PropertyPath((string)e.NewValue);
        }

        /// <summary>
        /// Optional converter run through the wrapper ahead of the double formatting in the
        /// aggregate.
        /// </summary>
        public static readonly DependencyProperty ValueConverterProperty =
            DependencyProperty.Register(
                "ValueConverter",
                typeof(IValueConverter),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(null, OnValueConverterPropertyChanged));

        public IValueConverter ValueConverter
        {
            get { return (IValueConverter)GetValue(ValueConverterProperty); }
            set { SetValue(ValueConverterProperty, value); }
        }

        private static void OnValueConverterPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleDataGridTextColumn = (DoubleDataGridTextColumn)source;
            doubleDataGridTextColumn._valueConverterWrapper.ValueConverter = (IValueConverter)e.NewValue;
        }

        public static readonly DependencyProperty ClipboardBindingPathProperty =
            DependencyProperty.Register(
                "ClipboardBindingPath",
                typeof(string),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(null, OnClipboardBindingPathPropertyChanged));

        public string ClipboardBindingPath
        {
            get { return (string)GetValue(ClipboardBindingPathProperty); }
            set { SetValue(ClipboardBindingPathProperty, value); }
        }

        private static void OnClipboardBindingPathPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleDataGridTextColumn = (DoubleDataGridTextColumn)source;

            // When ClipboardContentBinding refers to the display Binding itself, a new Binding is
            // created, since editing its path in place would also retarget the displayed value.
            if (ReferenceEquals(doubleDataGridTextColumn.ClipboardContentBinding, doubleDataGridTextColumn.Binding))
            {
                doubleDataGridTextColumn.ClipboardContentBinding = new Binding((string)e.NewValue);
                return;
            }

            ((Binding)doubleDataGridTextColumn.ClipboardContentBinding).Path = new PropertyPath((string)e.NewValue);
        }

        public static readonly DependencyProperty ShowFixedNumberOfDecimalsProperty =
            DependencyProperty.Register(
                "ShowFixedNumberOfDecimals",
                typeof(bool),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(false, OnShowFixedNumberOfDecimalsPropertyChanged));

        public bool ShowFixedNumberOfDecimals
        {
            get { return (bool)GetValue(ShowFixedNumberOfDecimalsProperty); }
            set { SetValue(ShowFixedNumberOfDecimalsProperty, value); }
        }

        private static void OnShowFixedNumberOfDecimalsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleColumn = (DoubleDataGridTextColumn)source;
            // Changes the format of the converter instance the binding already uses.
            doubleColumn._doubleToStringConverter.ShowFixedNumberOfDecimals = (bool)e.NewValue;
        }

        /// <summary>
        /// Default of 3 mirrors the converter's initial NrOfDecimals set in the constructor.
        /// </summary>
        public static readonly DependencyProperty NrOfDecimalsProperty =
            DependencyProperty.Register(
                "NrOfDecimals",
                typeof(int),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(3, OnNrOfDecimalsPropertyChanged));

        public int NrOfDecimals
        {
            get { return (int)GetValue(NrOfDecimalsProperty); }
            set { SetValue(NrOfDecimalsProperty, value); }
        }

        private static void OnNrOfDecimalsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleColumn = (DoubleDataGridTextColumn)source;
            doubleColumn._doubleToStringConverter.NrOfDecimals = (int)e.NewValue;
        }

        public static readonly DependencyProperty CustomValidationRulesProperty =
            DependencyProperty.Register(
                "CustomValidationRules",
                typeof(ObservableCollection<ValidationRule>),
                typeof(DoubleDataGridTextColumn),
                new FrameworkPropertyMetadata(new ObservableCollection<ValidationRule>(), OnCustomValidationRulesPropertyChanged));

        public ObservableCollection<ValidationRule> CustomValidationRules
        {
            get { return (ObservableCollection<ValidationRule>)GetValue(CustomValidationRulesProperty); }
            set { SetValue(CustomValidationRulesProperty, value); }
        }

        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so later Add
        /// and Remove on the assigned collection reach the binding; rules already in the new
        /// collection at assignment are not copied.
        /// </summary>
        private static void OnCustomValidationRulesPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleColumn = (DoubleDataGridTextColumn)source;

            ((ObservableCollection<ValidationRule>)e.OldValue).CollectionChanged -= doubleColumn.OnValidationRuleCollectionChanged;
            ((ObservableCollection<ValidationRule>)e.NewValue).CollectionChanged += doubleColumn.OnValidationRuleCollectionChanged;
        }
    }
}
