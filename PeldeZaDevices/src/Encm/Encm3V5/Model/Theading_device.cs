/*
 * Describes one attached device slot: its port, type, link tuning, address ranges for TC, polled
 * TC, TI and TU, password and selection bytes, and one settings object per device kind, such as
 * IEC 61850 client, IEC 103, Modbus, SNMP or summing device. IsReserving compares the stored
 * name_device number with a slot index.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Theading_device
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public Theading_device()
        {
            // Only the three byte collections are created; every other reference member stays null
            // until assigned, and the numeric members start at 0.
            password = new ObservableCollection<byte>();
            select_TC = new ObservableCollection<byte>();
            select_TI = new ObservableCollection<byte>();
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public TDevice port { get; set; } //Порт к которому подключено устройство (ethernet1 или RS232_1)
        [DataMember]
        public byte type_device { get; set; }//Тип устройства
        [DataMember]
        public Tlink_tuning link_tuning { get; set; }
        /// <summary>
        /// Also read by IsReserving, where 0 and the slot's own one-based number both mean the slot
        /// is not reserving.
        /// </summary>
        [DataMember]
        public ushort name_device { get; set; } //Имя устройства
        [DataMember]
        public ushort TC_start_adr { get; set; } //Начальный адрес ТС, привязанного к ТУ
        [DataMember]
        public ushort TCoprosa_start_adr { get; set; }
        [DataMember]
        public ushort TI_start_adr { get; set; } //Начальный адрес ТИ
        [DataMember]
        public ushort num_TC { get; set; } //Кол-во ТС привязанных к ТУ
        [DataMember]
        public ushort num_TCoprosa { get; set; }
        [DataMember]
        public ushort num_TI { get; set; } //Кол-во ТИ
        [DataMember]
        public ushort num_TU { get; set; } //Кол-во ТУ
        /// <summary>
        /// ObservableCollection rather than List, so changes to password, select_TC and select_TI
        /// raise collection change notifications.
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> password { get; set; }
        [DataMember]
        public ObservableCollection<byte> select_TC { get; set; }
        [DataMember]
        public ObservableCollection<byte> select_TI { get; set; }
        [DataMember]
        public ushort TCP_Keep_alive_timer { get; set; } //Таймер для посылки TCP_Keep_alive
        [DataMember]
        public IpAddress2 IP { get; set; }
        [DataMember]
        public TEthernetDevice EthernetDevice { get; set; }
        [DataMember]
        public TGooseSubscriber GooseSubscriber { get; set; }
        [DataMember]
        public TIec61850Settings_Client Iec61850Client { get; set; }
        [DataMember]
        public TIec103Device Iec103Device { get; set; } //настройки iec103
        [DataMember]
        public TSumInternalDevice SumDevice { get; set; } //параметры суммирующего устройства
        [DataMember]
        public TInternalDioDevice InternalDioDevice { get; set; }
        [DataMember]
        public TASDU_SPAbus SpaBusDevice { get; set; }
        [DataMember]
        public string addressAscii { get; set; }
        [DataMember]
        public Tintrnl_TC_fromTU LogicDODeviceIntrnlTsFromTU { get; set; }
        [DataMember]
        public Tintrnl_TI_fromTU LogicDODeviceIntrnlTiFromTU { get; set; }
        [DataMember]
        public Tintrnl_starterTU LogicDODeviceIntrnlStarterTU { get; set; }
        [DataMember]
        public TSnmpDevice SnmpDevice { get; set; }
        [DataMember]
        public TModbComp_zapros ModbusNewDevice { get; set; }
        [DataMember]
        public TIec101NewDevice Iec101NewDevice { get; set; }
        [DataMember]
        public TOSDP_adressing OsdpDevice { get; set; }
        [DataMember]
        public TInternalPdDevice InternalPdDevice { get; set; }
        [DataMember]
        public TSPODES SpodesDevice { get; set; }

        /// <summary>
        /// Метод проверки того, что устройство на данном слоте является резервом
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsReserving(int index)
        {
            // Reserving when name_device is set and points at another slot: for index 2 the slot's
            // number is 3, so name_device 3 or 0 gives false and 5 gives true. name_device is
            // widened to int for the comparison, so an index of 65535 or more never matches and
            // returns true whenever name_device is non-zero.
            return name_device != 0 && name_device != index + 1;
        }
    }
}
