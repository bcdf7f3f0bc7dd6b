using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A parameter of an IEC 103 ASDU of a device: a TS or TI at a bit of the ASDU.
    /// </summary>
    public class Iec103ParameterAddress : ParameterAddress
    {
        private readonly Iec103Asdu _iec103Asdu;
        private byte _bit;

        public Iec103ParameterAddress(string name, ParameterTypeEnum parameterType, Iec103Asdu asdu, Iec103Device device, EnmuViewModel viewModel)
            : base(name, parameterType, device, viewModel)
        {
            _iec103Asdu = asdu;
        }

        /// <summary>
        /// The ASDU the parameter belongs to.
        /// </summary>
        public Iec103Asdu Asdu => _iec103Asdu;

        /// <summary>
        /// The name given to it, else its name in the device.
        /// </summary>
        public new string Name
        {
            get { return AddressName; }
            set { AddressName = value; }
        }

        /// <summary>
        /// 1..32: the bit (element) of the ASDU.
        /// </summary>
        public byte Bit
        {
            get { return (byte)(_bit >= 1 ? _bit : 1); }
            set
            {
                _bit = value <= 32 ? value : (byte)32;
                _bit = (byte)(_bit != 0 ? _bit : 1);
                OnPropertyChanged(nameof(Bit));
                OnPropertyChanged(nameof(BitString));
            }
        }

        public string BitString
        {
            get { return Bit.ToString(); }
            set { Bit = InputValueValidator.ConvertToByteValid(value, Bit); }
        }
    }
}
