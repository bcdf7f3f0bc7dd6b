namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v08Serializer : Encm3V5v07Serializer
    {
        protected override Encm3V5Version Version => Encm3V5Version.V08;
    }
}
