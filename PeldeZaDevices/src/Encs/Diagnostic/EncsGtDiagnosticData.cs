using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Diagnostic
{
    /// <summary>
    /// One data reply of the GT module (diagnostic or test data), kept as received and shown as
    /// hex bytes on the diagnostic panel.
    /// </summary>
    public class EncsGtDiagnosticData : NotifyPropertyChanged
    {
        private byte[] _data = new byte[0];

        public byte[] Data
        {
            get => _data;
            private set
            {
                _data = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(DataString));
            }
        }

        public string DataString => BitConverter.ToString(_data).Replace('-', ' ');

        /// <summary>
        /// GPS position of the module; the map button of the diagnostic panel opens it. The test
        /// data record that would carry it has no layout in this tree, so Parse leaves it as it is.
        /// </summary>
        public double Coordinats_latitude { get; set; }

        public double Coordinats_longitude { get; set; }

        public void Parse(byte[] data)
        {
            Data = data?.ToArray() ?? new byte[0];
        }
    }
}
