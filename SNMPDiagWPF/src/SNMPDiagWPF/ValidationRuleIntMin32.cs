using System.Globalization;
using System.Windows.Controls;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Accepts a whole number (Int32) not below MinimumStudentAge.
    /// </summary>
    public class ValidationRuleIntMin32 : ValidationRule
    {
        public int MinimumStudentAge { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int number;
            if (!int.TryParse(value?.ToString(), NumberStyles.Integer, cultureInfo, out number))
                return new ValidationResult(false, "Введите целое число");
            if (number < MinimumStudentAge)
                return new ValidationResult(false, "Значение меньше " + MinimumStudentAge);
            return ValidationResult.ValidResult;
        }
    }
}
