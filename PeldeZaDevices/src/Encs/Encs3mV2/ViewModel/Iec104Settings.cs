namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// IEC 104 link parameters of an interface: k, w and the timeouts t1-t3.
    /// </summary>
    public class Iec104Settings : NotifyPropertyChanged
    {
        public string Name { get; set; }

        public byte K { get; set; }

        public byte W { get; set; }

        public ushort T1 { get; set; }

        public ushort T2 { get; set; }

        public ushort T3 { get; set; }

        public void UpdateVersion()
        {
            OnPropertyChanged(string.Empty);
        }
    }
}
