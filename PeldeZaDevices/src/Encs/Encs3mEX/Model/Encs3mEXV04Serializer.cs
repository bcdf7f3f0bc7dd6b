namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V04 images: the serializer chain link that the V04 driver names. It reads and writes the
    /// V03 layout under its own version, so Deserialize re-dispatches to V04.
    /// </summary>
    public class Encs3mEXV04Serializer : Encs3mEXV03Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V04;
    }
}
