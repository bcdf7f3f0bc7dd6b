/*
 * Describes one port by a name and a baud rate, with localized labels and a fixed list of rate
 * choices for selection.
 */
using EnsCommon;
using System.Collections.Generic;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class PortSettings : NotifyPropertyChanged
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        public string NameDescription => Localization.PortName;

        public string NameToolTip => NameDescription;

        /// <summary>
        /// Twelve rates from 300 to 115200. BaudRateItems hands out this same list instance, so any
        /// change made through that property changes the choices for this port.
        /// </summary>
        List<uint> _baudRateItems = new List<uint>() { 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
        public string BaudrateDescription => Localization.PortBaudratePropertyDescription;

        public string BaudrateToolTip => BaudrateDescription;

        public List<uint> BaudRateItems => _baudRateItems;

        private uint _baudrate;
        public uint Baudrate
        {
            get { return _baudrate; }
            set
            {
                _baudrate = value;
                OnPropertyChanged("Baudrate");
            }
        }
        public void UpdateVersion()
        {

        }
    }
}
