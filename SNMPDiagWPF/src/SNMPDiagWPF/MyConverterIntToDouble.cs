using System;
using System.Globalization;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Shows an int source as double and takes a double back as a rounded int.
    /// </summary>
    public class MyConverterIntToDouble : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(value, culture);
        }
    }
}
