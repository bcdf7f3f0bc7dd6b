using System.Text.RegularExpressions;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A signal polled over SNMP: its object identifier (at most 16 numbers).
    /// </summary>
    public class SnmpParameterAddress : ParameterAddress
    {
        private const int MaxOidParts = 16;
        private string _oid = "0";

        public SnmpParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel)
            : base(name, parameterType, device, viewModel)
        {
        }

        /// <summary>
        /// Digits and dots only; runs of separators collapse to one dot. An identifier of more
        /// than 16 numbers is refused.
        /// </summary>
        public string Oid
        {
            get { return _oid; }
            set
            {
                var oid = Regex.Replace(Regex.Replace(value ?? string.Empty, "[^0-9.]", "").Replace('.', ' ').Trim(), "\\s+", ".");
                if (oid.Split('.').Length > MaxOidParts)
                    return;
                _oid = oid;
                OnPropertyChanged(nameof(Oid));
            }
        }
    }
}
