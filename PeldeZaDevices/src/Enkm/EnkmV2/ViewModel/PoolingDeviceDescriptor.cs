/*
 * Holds a pooling device type together with a byte index and display description, all set by the
 * constructor and publicly settable afterwards.
 */
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class PoolingDeviceDescriptor
    {
        public byte TypeIndex { get; set; }

        public EnkmV2TypePoolingDevice Type { get; set; }

        public string Description { get; set; }

        public PoolingDeviceDescriptor(byte typeIndex, EnkmV2TypePoolingDevice type, string description)
        {
            TypeIndex = typeIndex;
            Type = type;
            Description = description;
        }
    }
}
