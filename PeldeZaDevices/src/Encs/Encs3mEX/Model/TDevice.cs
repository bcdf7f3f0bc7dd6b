/*
 * Flat record of seventeen byte-sized per-device settings, all serialized under their property
 * names. Even members named like on/off switches are bytes rather than bool, so any value from 0
 * to 255 round-trips unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TDevice
    {
        /// <summary>
        /// port is a single byte, so only values 0 to 255 can be stored.
        /// </summary>
        [DataMember]
        public Byte port { get; set; }

        /// <summary>
        /// timeout_after_receive and time_before_opros are also single bytes, which caps each of
        /// them at 255.
        /// </summary>
        [DataMember]
        public Byte timeout_after_receive { get; set; }

        [DataMember]
        public Byte disable_opros { get; set; }

        [DataMember]
        public Byte enable101 { get; set; }

        [DataMember]
        public Byte disable_synh { get; set; }

        [DataMember]
        public Byte far_device_mask_OR { get; set; }

        [DataMember]
        public Byte TC_opr_disable { get; set; }

        [DataMember]
        public Byte ignorVLAN { get; set; }

        [DataMember]
        public Byte useSrcAddr { get; set; }

        [DataMember]
        public Byte enableTestMode { get; set; }

        [DataMember]
        public Byte enable100_gr1 { get; set; }

        [DataMember]
        public Byte enable_keep_alive { get; set; }

        [DataMember]
        public Byte nomer100_gr { get; set; }

        [DataMember]
        public Byte server { get; set; }

        [DataMember]
        public Byte overwrite_default_port { get; set; }

        [DataMember]
        public Byte enableFastIP { get; set; }

        [DataMember]
        public Byte time_before_opros { get; set; }
    }
}
