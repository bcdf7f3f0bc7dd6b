/*
 * Fixes the binary layout to BkvVersion.V00, and all packing logic is inherited.
 */
namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV00Serializer : BkvBinarySerializer
    {
        protected override BkvVersion Version => BkvVersion.V00;
    }
}
