namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V06 images: the serializer chain link that the V06 driver names. It reads and writes the
    /// V05 layout under its own version, so Deserialize re-dispatches to V06.
    /// </summary>
    public class Encs3mEXV06Serializer : Encs3mEXV05Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V06;
    }
}
