/*
 * Data contract of 28 enable and disable settings, each stored as an unsigned 64-bit value. Every
 * member serializes under its property name with no Name override, so the mixed casing, such as
 * enable_TU beside Select_port, is part of the stored format. Renaming a property changes the
 * serialized key.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TEnableDisable
    {
        /// <summary>
        /// Because every member is ulong, values up to 18446744073709551615 round-trip here without
        /// the truncation a byte field would impose.
        /// </summary>
        [DataMember]
        public ulong enable_TU { get; set; }

        [DataMember]
        public ulong enable_programming { get; set; }

        [DataMember]
        public ulong enable_synh_time { get; set; }

        [DataMember]
        public ulong enable_sverhadaptive { get; set; }

        [DataMember]
        public ulong overwrite_default_port { get; set; }

        [DataMember]
        public ulong active_socket { get; set; }

        [DataMember]
        public ulong NT { get; set; }

        [DataMember]
        public ulong IV { get; set; }

        [DataMember]
        public ulong enable_keep_alive { get; set; }

        /// <summary>
        /// Separate from disable_chanel below; nothing in this class derives one from the other.
        /// </summary>
        [DataMember]
        public ulong disable_chanel_on_slave { get; set; }

        [DataMember]
        public ulong select_interface { get; set; }

        [DataMember]
        public ulong select_protocol { get; set; }

        [DataMember]
        public ulong disable_chanel { get; set; }

        [DataMember]
        public ulong Select_port { get; set; }

        [DataMember]
        public ulong Disable_background_TI { get; set; }

        [DataMember]
        public ulong Disable_background_TC { get; set; }

        [DataMember]
        public ulong Enable_compress_tx_algoritm { get; set; }

        [DataMember]
        public ulong enable_adaptive_tc_oprosa { get; set; }

        [DataMember]
        public ulong Disable_background_quality { get; set; }

        /// <summary>
        /// The AND and OR masks are independent members; this class does not combine or check them
        /// against each other.
        /// </summary>
        [DataMember]
        public ulong far_chanel_mask_AND { get; set; }

        [DataMember]
        public ulong far_chanel_mask_OR { get; set; }

        /// <summary>
        /// Members such as modbus_long_send and archive_TI_chanel serialize like every other member
        /// here, with no default beyond zero.
        /// </summary>
        [DataMember]
        public ulong modbus_long_send { get; set; }

        [DataMember]
        public ulong enable_direct_TU { get; set; }

        [DataMember]
        public ulong cut_time_from_TC_ti { get; set; }

        [DataMember]
        public ulong cut_time_from_TII_ti { get; set; }

        [DataMember]
        public ulong select_adr_out_table { get; set; }

        [DataMember]
        public ulong archive_TI_chanel { get; set; }

        [DataMember]
        public ulong disableFastIP { get; set; }
    }
}
