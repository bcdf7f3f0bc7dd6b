/*
 * Holds one byte of a nesting index list and raises PropertyChanged for Value on every set, even
 * when the value is unchanged.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850ParameterAddressIndex : NotifyPropertyChanged
    {
        private byte _value;
        public byte Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
