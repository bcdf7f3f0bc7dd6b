namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v03Serializer : Encm3V5v02Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V03;
    }
}
