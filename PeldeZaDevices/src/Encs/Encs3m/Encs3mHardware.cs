/*
 * Decodes a raw hardware descriptor into three 32-bit values and raises a change notification for
 * each. Parse is the only place these values are filled from bytes.
 */
#region Usings

using System;
using System.Runtime.Serialization;

#endregion

namespace PeldeZa.Devices.Encs.Encs3m
{
    [DataContract]
    public class Encs3mHardware : DeviceHardware
    {
        #region Own Properties

        [DataMember]
        public UInt32 FrequencyQuartz { get; set; }

        [DataMember]
        public UInt32 BoardVersion { get; set; }

        [DataMember]
        public UInt32 MemorySize { get; set; }

        #endregion

        #region Constructor

        public Encs3mHardware()
        {
        }

        /// <summary>
        /// A field is read only when the array holds all four of its bytes, and missing fields keep
        /// their old values. For example, a 10-byte array sets FrequencyQuartz (bytes 0–3) and
        /// BoardVersion (bytes 4–7), but leaves MemorySize unchanged. Notifications for all three
        /// fire either way.
        /// </summary>
        public override void Parse(byte[] hardware)
        {
            if (hardware.Length >= 4)
            {
                // BitConverter reads the bytes in the host machine's byte order.
                FrequencyQuartz = BitConverter.ToUInt32(hardware, 0);
            }

            if (hardware.Length >= 8)
            {
                BoardVersion = BitConverter.ToUInt32(hardware, 4);
            }

            if (hardware.Length >= 12)
            {
                MemorySize = BitConverter.ToUInt32(hardware, 8);
            } 
            
            OnPropertyChanged("FrequencyQuartz");
            OnPropertyChanged("BoardVersion");
            OnPropertyChanged("MemorySize");
        }

        #endregion
    }
}
