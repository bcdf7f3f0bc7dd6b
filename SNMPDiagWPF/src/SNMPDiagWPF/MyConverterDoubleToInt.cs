using System;
using System.Globalization;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Shows a double source as a rounded int and takes an int back as double.
    /// </summary>
    public class MyConverterDoubleToInt : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture);
        }
    }
}
