/*
 * Pairs a pooling device type with a byte index and a description; the constructor sets all three,
 * and they remain publicly writable afterwards.
 */
using System;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class PoolingDeviceDescriptor
    {
        public byte      TypeIndex   { get; set; }
        public EncsTypePoolingDevice Type        { get; set; }
        public string    Description { get; set; }
        public PoolingDeviceDescriptor(byte typeIndex, EncsTypePoolingDevice type, string description)
        {
            TypeIndex = typeIndex;
            Type = type;
            Description = description;
        }
    }
}
