namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v14Serializer : Encm3V5v13Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V14;

        /// <summary>
        /// Куча сразу за секциями (V13's sections with a second SIM's GPRS settings)
        /// </summary>
        protected override int HeapOffset => SectionsLength();
    }
}
