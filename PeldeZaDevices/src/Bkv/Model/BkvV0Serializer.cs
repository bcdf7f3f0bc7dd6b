/*
 * Binary BKV serializer that only fixes the format version at V00.
 */
namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV0Serializer : BkvBinarySerializer
    {
        protected override BkvVersion Version => BkvVersion.V00;
    }
}
