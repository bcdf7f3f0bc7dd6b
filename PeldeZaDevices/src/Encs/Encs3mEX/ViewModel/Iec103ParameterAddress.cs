using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A signal of an IEC 103 ASDU. TI signals take a bit position (1-32) in the ASDU; the bits
    /// of one ASDU are kept ascending.
    /// </summary>
    public class Iec103ParameterAddress : ParameterAddress
    {
        private const byte MaxBit = 32;
        private readonly Iec103Asdu _iec103Asdu;

        public Iec103ParameterAddress(string name, ParameterTypeEnum parameterType, Iec103Asdu asdu, Device device, Encs3mEXViewModel viewModel)
            : base(name, parameterType, device, viewModel)
        {
            _iec103Asdu = asdu;
        }

        public override string AddressName
        {
            get { return !string.IsNullOrEmpty(_addressName) ? _addressName : Name; }
            set { base.AddressName = value; }
        }

        public bool BitAvailable => ParameterType == ParameterTypeEnum.Ti;

        private byte _bit;
        public byte Bit
        {
            get { return _bit >= 1 ? _bit : (byte)1; }
            set
            {
                _bit = value <= MaxBit ? value : MaxBit;
                if (_bit == 0)
                    _bit = 1;
                OnPropertyChanged(nameof(Bit));
                OnPropertyChanged(nameof(BitString));
            }
        }

        public string BitString
        {
            get { return Bit.ToString(); }
            set
            {
                Bit = InputValueValidator.ConvertToByteValid(value, Bit);
                UpdateBit();
            }
        }

        /// <summary>
        /// Keeps the TI bits of the ASDU ascending and within 32: each bit is at least one above
        /// the one before it and leaves room for those after it.
        /// </summary>
        public void UpdateBit()
        {
            if (ParameterType == ParameterTypeEnum.Ti && _iec103Asdu is Iec103AsduTi asduTi)
            {
                byte next = 0;
                foreach (Iec103ParameterAddress parameter in asduTi.ListTi)
                {
                    byte maxValue = (byte)(MaxBit - asduTi.ListTi.Count + asduTi.ListTi.IndexOf(parameter) + 1);
                    if (parameter.Bit > maxValue)
                        parameter.Bit = maxValue;
                    if (next <= parameter.Bit)
                        next = (byte)(parameter.Bit + 1);
                    else
                        parameter.Bit = next++;
                }
            }
            OnPropertyChanged(nameof(Bit));
            OnPropertyChanged(nameof(BitString));
        }
    }
}
