using System;
using System.Globalization;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    /// <summary>
    /// True when the stop bits equals the one named by the parameter (e.g. "Two"); checking it back gives that
    /// value.
    /// </summary>
    public class StopBits2BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is System.IO.Ports.StopBits && value.Equals(Enum.Parse(typeof(System.IO.Ports.StopBits), parameter.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(typeof(System.IO.Ports.StopBits), parameter.ToString()) : Binding.DoNothing;
        }
    }
}
