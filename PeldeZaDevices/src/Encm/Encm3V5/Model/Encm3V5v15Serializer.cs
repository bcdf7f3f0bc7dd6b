namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v15Serializer : Encm3V5v14Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V15;

        /// <summary>
        /// Куча сразу за секциями (176444: the stored V15 image holds its heap there; NAT tables and
        /// SNMP ports come with V15)
        /// </summary>
        protected override int HeapOffset => SectionsLength();
    }
}
