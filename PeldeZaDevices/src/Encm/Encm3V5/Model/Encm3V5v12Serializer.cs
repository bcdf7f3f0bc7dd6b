namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v12Serializer : Encm3V5v11Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V12;
    }
}
