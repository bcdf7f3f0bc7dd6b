using System;
using System.Globalization;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    /// <summary>
    /// True when the parity equals the one named by the parameter (e.g. "Even"); checking it back gives that
    /// value.
    /// </summary>
    public class Parity2BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is System.IO.Ports.Parity && value.Equals(Enum.Parse(typeof(System.IO.Ports.Parity), parameter.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(typeof(System.IO.Ports.Parity), parameter.ToString()) : Binding.DoNothing;
        }
    }
}
