namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V02 images: the serializer chain link that the V02 driver names. It reads and writes the
    /// V01 layout under its own version, so Deserialize re-dispatches to V02.
    /// </summary>
    public class Encs3mEXV02Serializer : Encs3mEXV01Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V02;
    }
}
