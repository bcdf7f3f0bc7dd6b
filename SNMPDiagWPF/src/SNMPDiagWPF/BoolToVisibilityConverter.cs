/*
 * Binding converter that maps a value whose text parses as a boolean to Visible when true and to
 * Collapsed in every other case.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    public class BoolToVisibilityConverter : IValueConverter
        {
            public object Convert(object value, Type targetType,
                                                object parameter, System.Globalization.CultureInfo culture)
            {
            Visibility vis = Visibility.Collapsed;

            try
            {
                // Parsing ToString lets both bools and strings such as "True" work; a null value
                // or text that does not parse throws, and the empty catch leaves vis as Collapsed.
                if (Boolean.Parse(value.ToString()))
                {
                    vis = Visibility.Visible;
                }
                else
                {
                    vis = Visibility.Collapsed;
                }
            }
            catch (Exception ex) { }

            return vis;


            }

        public object ConvertBack(object value, Type targetType,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            // Hands back the Visibility value unchanged rather than a bool.
            return value;
        }
        }
}
