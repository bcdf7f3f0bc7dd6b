using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Extensions;
using TASDU_SPAbus = PeldeZa.Devices.Encs.Encs3mV2.Model.TASDU_SPAbus;
using TDnp3Device = PeldeZa.Devices.Encs.Encs3mV2.Model.TDnp3Device;
using TIec101NewDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TIec101NewDevice;
using TModbComp_zapros = PeldeZa.Devices.Encs.Encs3mV2.Model.TModbComp_zapros;
using TSPODES = PeldeZa.Devices.Encs.Encs3mV2.Model.TSPODES;
using TSnmpDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TSnmpDevice;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// One port assignment. At most one of the protocol blocks below is meant to be set, and all of
    /// them are null until assigned.
    /// </summary>
    [DataContract]
    public class Theading_device
    {

        /// <summary>
        /// Set to null explicitly, which is the same as the default.
        /// </summary>
        [DataMember]
        public string Description { get; set; } = null;

        /// <summary>Назначение порта</summary>
        [DataMember]
        public TDevice port { get; set; }

        /// <summary>мастер/слейв ЭЧБР канал - 60 эСБР архивный/коммерция 104 сервер/клиент проприетарный modbus слейв коммерция ms mobus нормативная НСИ СПН-5 мобус варианты проф МОБУС - ENKSversion в CRC запихнул и ESR2 и EHRC</summary>
        [DataMember]
        public byte type_device { get; set; } = 0; //may be equal to: FORWARD CONTROL_device = 0,READ_device = 1,FILL_device = 2,FORWARD_device = 3,WRITE_SINGL_Register_device = 4, WRITE_REPEAT = 5, READ_NS = 6 enum  PORT_SLAVE - client; MASTER - server

        /// <summary>м-раб/информатор.Идентификатор устройства для архивной эСБР для размещения аварийной и аналоговой информации – номер СП-процессора</summary>
        [DataMember]
        public ushort name_device { get; set; } = 0; //s, each port can be a mirror

        /// <summary>для MASTER 101 и 104 протоколов для посылки передачи  не СОЗДАВАТЬ posылку когда TSengine_CONTROL.TC то что не считали из эти данные не трогаем</summary>
        [DataMember]
        public ushort TC_start_adr { get; set; } = 0;

        /// <summary>
        /// Each start address pairs with the count member of the same kind further down.
        /// </summary>
        [DataMember]
        public ushort TCoprosa_start_adr { get; set; } = 0;

        /// <summary>
        /// Start address for TI; it pairs with num_TI.
        /// </summary>
        [DataMember]    //1 - update empty space in buffer         
        public ushort TI_start_adr { get; set; } = 0;

        /// <summary>
        /// Start address for TU; it pairs with num_TU.
        /// </summary>
        [DataMember]    //1 - verify REALTIME and data        
        public ushort TU_start_adr { get; set; } = 0;


        /// <summary>Число ТС или бит RW в дискретных коммуникациях.0 – для RELE неактивен, 1...2^15 обнуление по количеству</summary>
        [DataMember]
        public ushort num_TC { get; set; } = 0;

        /// <summary>
        /// Count for TC opros, paired with TCoprosa_start_adr.
        /// </summary>
        [DataMember]
        public ushort num_TCoprosa { get; set; } = 0;

        /// <summary>
        /// Count for TI, paired with TI_start_adr.
        /// </summary>
        [DataMember]
        public ushort num_TI { get; set; } = 0;

        /// <summary>
        /// Count for TU, paired with TU_start_adr.
        /// </summary>
        [DataMember]
        public ushort num_TU { get; set; } = 0;

        /// <summary>для 104 и modbus see tuning (long reg +32)</summary>        
        [DataMember]
        public List<byte> Tlong { get; set; } = new List<byte>();

        /// <summary>
        /// A public field, not a property. It starts null.
        /// </summary>
        [DataMember]
        public Tlink_tuning link_tuning;
        //--------------------------       

        [DataMember]
        public ObservableCollection<byte> password { get; set; } = new ObservableCollection<byte>();

        /// <summary>
        /// Created both by the initializer and again in the constructor; the constructor's instance
        /// is the one that is kept.
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> select_TC { get; set; } = new ObservableCollection<byte>();

        /// <summary>
        /// Same as select_TC: the constructor replaces the initializer's collection.
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> select_TI { get; set; } = new ObservableCollection<byte>();

        //----------------------
        [DataMember]
        public ushort TCP_Keep_alive_timer { get; set; }//server' tcp coneccting time

        //Protocols part
        [DataMember(Name = "IP")]
        public IpAddress2 DeviceIpAddress { get; set; }

        /// <summary>
        /// Each protocol block is null until assigned; check for null before use.
        /// </summary>
        [DataMember]
        public TEthernetDevice EthernetDevice { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TGooseSubscriber GooseSubscriber { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TIec61850Settings_Client Iec61850Client { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TIec103Device Iec103Device { get; set; }

        // протокол умного устройства
        [DataMember]
        public TSumInternalDevice SumDevice { get; set; }

        // протокол умного устройства с сегментацией данных 
        [DataMember]
        public TASDU_SPAbus SpaBusDevice { get; set; }

        // протокол умного устройства с датчиком положения
        [DataMember]
        public Tintrnl_TC_fromTU LogicDODeviceIntrnlTsFromTU { get; set; }

        // протокол умного устройства с датчиком положения
        [DataMember]
        public Tintrnl_TI_fromTU LogicDODeviceIntrnlTiFromTU { get; set; }

        // протокол умного устройства с датчиком положения
        [DataMember]
        public Tintrnl_starterTU LogicDODeviceIntrnlStarterTU { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TModbComp_zapros ModbusNewDevice { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TIec101NewDevice Iec101NewDevice { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TSnmpDevice SnmpDevice { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TSPODES SpodesDevice { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        public TDnp3Device Dnp3Device { get; set; }
        #region ===--- VISUAL ---===

        /// <summary>
        /// Runs only for code-created instances; deserialization skips constructors and
        /// initializers.
        /// </summary>
        public Theading_device()
        {
            // Adds the initial entries to Tlong, using AddRangeMask with the arguments 4 and 0x00.
            Tlong.AddRangeMask(4, 0x00);

            // These lines overwrite the collections made by the initializers with new empty ones.
            password = new ObservableCollection<byte>();
            // Replaced in the same way as password.
            select_TC = new ObservableCollection<byte>();
            // Replaced in the same way as password.
            select_TI = new ObservableCollection<byte>();
        }
        #endregion

        /// <summary>
        /// True when name_device is not zero and is not index + 1. For example, at index 2 with
        /// name_device 5 the result is true; with 3 or 0 it is false.
        /// </summary>
        public bool IsReserving(int index)
        {
            // Zero means no assigned name, so it never counts as reserving.
            if (name_device != 0 && name_device != index + 1)
                return true;
            // Reached when name_device is zero or equals index + 1.
            return false;
        }
    }
}
