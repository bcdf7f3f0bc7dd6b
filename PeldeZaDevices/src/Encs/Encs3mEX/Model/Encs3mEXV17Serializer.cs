namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V17 images: the serializer chain link that the V17 driver names. It reads and writes the
    /// V16 layout under its own version, so Deserialize re-dispatches to V17.
    /// </summary>
    public class Encs3mEXV17Serializer : Encs3mEXV16Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V17;
    }
}
