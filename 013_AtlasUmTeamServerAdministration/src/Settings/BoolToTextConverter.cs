/*
 * A WPF value converter that shows a bool as the localized yes or no text. Only the bool-to-string
 * direction is implemented.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Atlas.Um.Bul.Properties;

namespace Atlas.Um.TeamServerAdministration.Settings
{
  [ValueConversion(typeof(bool), typeof(string))]
  public class BoolToTextConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The cast throws when value is null or not a bool.
      return (bool) value ? Resources.YES : Resources.NO;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
