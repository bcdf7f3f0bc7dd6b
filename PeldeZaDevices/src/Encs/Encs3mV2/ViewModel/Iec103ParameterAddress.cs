/*
 * Holds an IEC 103 parameter address tied to one ASDU, adding a bit number that only TI-type
 * parameters use. Bit is always read back in the range 1..32. Editing BitString stores the new bit
 * and then calls UpdateBit, which walks every address in the ASDU's TI list and moves their bits
 * so that they rise strictly and each leaves room for the entries after it.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Iec103ParameterAddress : ParameterAddress
    {
        Iec103Asdu _iec103Asdu;
        public override string Name { get; set; }
        /// <summary>
        /// Uses the custom address name when one is set, otherwise the parameter name.
        /// </summary>
        public override string AddressName => !string.IsNullOrEmpty(_addressName) ? _addressName : Name;
        public bool BitAvailable => ParameterType == ParameterTypeEnum.Ti;
        byte _bit;
        public byte Bit
        {
            // An unset field (0) reads as 1, so Bit never reports 0.
            get => _bit >= 1 ? _bit : (byte)1;
            set
            {
                // Clamps to 1..32: 40 is stored as 32 and 0 is stored as 1.
                _bit = value <= 32 ? value : (byte)32;
                _bit = _bit != 0 ? _bit : (byte)1;
                OnPropertyChanged("Bit");
                OnPropertyChanged("BitString");
            }
        }
        public string BitString
        {
            get
            {
                return Bit.ToString();
            }
            set
            {
                Bit = InputValueValidator.ConvertToByteValid(value, Bit);
                UpdateBit();
            }
        }
        public void UpdateBit()
        {
            if (ParameterType == ParameterTypeEnum.Ti)
            {
                // The cast assumes that a TI parameter was built with an Iec103AsduTi.
                Iec103AsduTi iec103AsduTi = (Iec103AsduTi)_iec103Asdu;
                byte value = 0;
                foreach (Iec103ParameterAddress parameterAddress in iec103AsduTi.ListTi)
                {
                    // Sets the highest bit each entry may hold so that the entries after it still
                    // fit below 33. With 3 entries, index 0 gets 32-3+0+1 = 30 and index 2 gets
                    // 32.
                    byte valueMax = (byte)(32 - iec103AsduTi.ListTi.Count + iec103AsduTi.ListTi.IndexOf(parameterAddress) + 1);
                    if (parameterAddress.Bit > valueMax)
                    {
                        parameterAddress.Bit = valueMax;
                    }
                    // value is the lowest bit still free. For bits 5, 5, 7: the first gives value
                    // 6, the second is raised to 6 and value becomes 7, and the third (7) gives
                    // value 8.
                    if (value <= parameterAddress.Bit)
                    {
                        value = (byte)(parameterAddress.Bit + 1);
                    }
                    else
                    {
                        parameterAddress.Bit = value++;
                    }
                }
            }
            OnPropertyChanged("Bit");
            OnPropertyChanged("BitString");
        }

        public Iec103ParameterAddress(string name, ParameterTypeEnum parameterType, Iec103Asdu asdu, Iec103Device device, Encs3mV2ViewModel encs3mViewModel) : base(name, parameterType, device, encs3mViewModel)
        {
            _iec103Asdu = asdu;
        }
    }
}
