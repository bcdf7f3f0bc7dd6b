namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V08 images: the serializer chain link that the V08 driver names. It reads and writes the
    /// V07 layout under its own version, so Deserialize re-dispatches to V08.
    /// </summary>
    public class Encs3mEXV08Serializer : Encs3mEXV07Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V08;
    }
}
