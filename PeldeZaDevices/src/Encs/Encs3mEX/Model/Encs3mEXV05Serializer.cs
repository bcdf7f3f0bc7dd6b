namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V05 images: the serializer chain link that the V05 driver names. It reads and writes the
    /// V04 layout under its own version, so Deserialize re-dispatches to V05.
    /// </summary>
    public class Encs3mEXV05Serializer : Encs3mEXV04Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V05;
    }
}
