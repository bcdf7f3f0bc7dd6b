using System;
using System.Globalization;
using System.Windows.Data;

namespace SNMPDiagWPF
{
    /// <summary>
    /// True when the enum value has the name given as parameter; checking it back gives that value
    /// of the bound enum type.
    /// </summary>
    public class EnumMatchToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;
            return value.ToString().Equals(parameter.ToString(), StringComparison.InvariantCultureIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null || !true.Equals(value))
                return Binding.DoNothing;
            return Enum.Parse(targetType, parameter.ToString());
        }
    }
}
