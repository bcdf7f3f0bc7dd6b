/*
 * Data contract of per-device settings, all held as single bytes, so each value ranges from 0 to
 * 255. Apart from Port, whose key is set explicitly, each member serializes under its exact
 * property name.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TDevice
    {
        /// <summary>
        /// Serialized under the lowercase key port; the alias below reads and writes this same
        /// value and carries IgnoreDataMember, so the key appears only once in the output.
        /// </summary>
        [DataMember(Name = "port")]
        public byte Port { get; set; }

        /// <summary>
        /// The port number under the name other versions' code uses.
        /// </summary>
        [IgnoreDataMember]
        public byte port { get { return Port; } set { Port = value; } }

        [DataMember]
        public byte timeout_after_receive { get; set; }

        [DataMember]
        public byte disable_opros { get; set; }

        [DataMember]
        public byte enable101 { get; set; }

        [DataMember]
        public byte disable_synh { get; set; }

        /// <summary>
        /// A single byte here, whereas TEnableDisable carries far_chanel_mask_OR as a separate
        /// ulong value.
        /// </summary>
        [DataMember]
        public byte far_device_mask_OR { get; set; }

        [DataMember]
        public byte TC_opr_disable { get; set; }

        [DataMember]
        public byte ignorVLAN { get; set; }

        [DataMember]
        public byte useSrcAddr { get; set; }

        [DataMember]
        public byte enableTestMode { get; set; }

        [DataMember]
        public byte enable100_gr1 { get; set; }

        [DataMember]
        public byte enable_keep_alive { get; set; }

        [DataMember]
        public byte nomer100_gr { get; set; }

        [DataMember]
        public byte server { get; set; }

        /// <summary>
        /// TEnableDisable also has an overwrite_default_port member, typed ulong; the two are
        /// separate values, not linked by any code here.
        /// </summary>
        [DataMember]
        public byte overwrite_default_port { get; set; }

        [DataMember]
        public byte enableFastIP { get; set; }

        [DataMember]
        public byte time_before_opros { get; set; }
    }
}
