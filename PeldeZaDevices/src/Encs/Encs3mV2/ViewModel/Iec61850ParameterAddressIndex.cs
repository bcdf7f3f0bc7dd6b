namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One array index on the path to a value of an IEC 61850 client's parameter.
    /// </summary>
    public class Iec61850ParameterAddressIndex : NotifyPropertyChanged
    {
        private byte _value;

        public byte Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
