using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// SNMP трапы
    /// </summary>
    public class SnmpTrapsSettings : NotifyPropertyChanged
    {
        public ObservableCollection<SnmpTrap> ListTrap { get; set; }

        public SnmpTrapsSettings()
        {
            ListTrap = new ObservableCollection<SnmpTrap>();
        }
    }
}
