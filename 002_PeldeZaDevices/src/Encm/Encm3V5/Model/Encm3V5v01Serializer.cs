namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v01Serializer : Encm3V5BinarySerializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V01;
    }
}
