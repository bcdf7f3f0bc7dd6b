/*
 * Holds all ENCS3M settings as one DataContract object, so the same instance can be written to or
 * read from JSON by DataContractJsonSerializer as well as converted to the binary image by the
 * version serializers. List sizes are set by the initializers, for example two MyIP entries and
 * channel_number head channels. Port_udp is filled only by the V1 initializer, and EncsGTModel
 * stays null when no GT module is present.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.EncsGT.Model;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    /// <summary>
    /// Класс-контейнер всех настроек устройств ENCS3M и ENCS3M/GT
    /// </summary>
    [DataContract]
    public class Encs3mModel :DeviceModel
    {

        [DataMember]
        public List<IpAddress2> MyIP { get; set; } //адреса устройства

        [DataMember]
        public TGlobalEnableDisable EnableDisable { get; set; } //глобальные параметры включения

        [DataMember]
        public string password { get; set; }

        [DataMember]
        public string info_string { get; set; }

        [DataMember]
        public List<string> nb_name_lan { get; set; }

        [DataMember]
        public Global104Settings global_104eth { get; set; }

        [DataMember]
        public Global104Settings global_104gprs { get; set; }

        [DataMember]
        public uint TU_wait_ring_modem { get; set; }

        [DataMember]
        public ushort EPHEMERAL_PORT_START { get; set; }

        [DataMember]
        public ushort EPHEMERAL_PORT_END { get; set; }

        /// <summary>
        /// Default-filled with Encs3mConstants.channel_number entries.
        /// </summary>
        [DataMember]
        public List<Thead_chanel> head_chanels { get; set; }

        [DataMember]
        public List<TXR16L788_config> uart_roms { get; set; }

        /// <summary>
        /// Declared as a field, not a property; DataContract still serializes it because of
        /// [DataMember].
        /// </summary>
        [DataMember]
        public ushort common_ask_time;

        /// <summary>
        /// Left null by the V0 initializer; only the V1 initializer creates it.
        /// </summary>
        [DataMember]
        public List<TPORT_udp> Port_udp { get; set; }

        [DataMember]
        public List<Theading_device> heading_devices { get; set; }

        /// <summary>
        /// The initializer builds an identity table of 8192 entries for TI and 4096 entries for TC.
        /// </summary>
        [DataMember]
        public Tconvert_table convert_table_TI { get; set; }

        [DataMember]
        public Tconvert_table convert_table_TC { get; set; }

        /// <summary>
        /// Null means no GT module; the driver checks this before building the GT view model.
        /// </summary>
        [DataMember]
        public EncsGTModel EncsGTModel { get; set; }

    }
}
