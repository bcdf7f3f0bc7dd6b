namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v04Serializer : Encm3V5v03Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V04;
    }
}
