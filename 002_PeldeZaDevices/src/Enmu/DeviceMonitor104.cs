namespace PeldeZa.Devices
{
    public class DeviceMonitor104
    {
        public DeviceMonitor104(Connection.Protocols.IEC104.IEC104 iec104) { }
    }
}
