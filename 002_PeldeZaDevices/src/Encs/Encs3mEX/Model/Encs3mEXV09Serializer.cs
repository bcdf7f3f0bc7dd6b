namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V09 images: the serializer chain link that the V09 driver names. It reads and writes the
    /// V08 layout under its own version, so Deserialize re-dispatches to V09.
    /// </summary>
    public class Encs3mEXV09Serializer : Encs3mEXV08Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V09;
    }
}
