namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// V03 images: the serializer chain link that the V03 driver names. It reads and writes the
    /// V02 layout under its own version, so Deserialize re-dispatches to V03.
    /// </summary>
    public class Encs3mEXV03Serializer : Encs3mEXV02Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V03;
    }
}
