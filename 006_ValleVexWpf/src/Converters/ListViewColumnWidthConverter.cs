/*
 * Computes a width from a ListView's width. The result is either a fraction of that width or the
 * room left after every GridView column but the last.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    public class ListViewColumnWidthConverter : IValueConverter
    {
        /// <summary>
        /// Six units are taken off the list width before either calculation.
        /// </summary>
        private const int MarginAndStuff = 6;

        public object Convert(object value, Type type, object parameter, CultureInfo culture)
        {
            var theListView = value as ListView;
            var width = theListView.ActualWidth == 0 ? theListView.Width : theListView.ActualWidth;
            width -= MarginAndStuff;
            int restToSet = 0;

            // A parameter that is not an integer is read as a number followed by one character,
            // parsed in the "en" culture. For example, "0.5*" on a 206-wide list gives (206-6)*0.5
            // = 100. An integer parameter sets a minimum result instead.
            if (parameter != null && !int.TryParse(parameter.ToString(), out restToSet))
            {
                var widthString = parameter.ToString();
                var factor = double.Parse(widthString.Substring(0, widthString.Length - 1),
                    new System.Globalization.CultureInfo("en"));
                return width * factor;
            }

            var theGridView = (GridView)theListView.View;

            // Width 500 with other columns of 120 and 180 gives 500-6-300 = 194. The result is 194
            // unless restToSet is larger.
            var columnsWidthUsed = theGridView.Columns.Take(theGridView.Columns.Count - 1).Sum(c => c.ActualWidth);
            var restToUse = width - columnsWidthUsed;
            return restToUse > restToSet ? restToUse : restToSet;
        }

        public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
