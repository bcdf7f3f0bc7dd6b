namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v02Serializer : Encm3V5v01Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V02;
    }
}
