using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Describes one group: its type, how values are encoded and compressed, the per-group
    /// algorithm lists, and its bit masks.
    /// </summary>
    [DataContract]
    public class TGroup_descriptor
    {
        /// <summary>
        /// Bit values per the inline note: 0x01, 0x02 and 0x04.
        /// </summary>
        [DataMember]
        public byte type { get; set; }//0x01 -> Ан1 0x02 -> Ан2 0x04 -> ТИ

        /// <summary>
        /// All the byte flags below default to zero, which means off.
        /// </summary>
        [DataMember]
        public byte sign { get; set; } = 0;//число не со знаком 0

        /// <summary>
        /// Also zero by default.
        /// </summary>
        [DataMember]
        public byte use_float_to_transmit { get; set; } = 0;//попытаться использовать формат float

        /// <summary>
        /// Zero by default, like the other flags.
        /// </summary>
        [DataMember]
        public byte not_copmress_algoritm { get; set; } = 0;//пакеты без алгоритма сжатия

        /// <summary>
        /// Zero by default, like the other flags.
        /// </summary>
        [DataMember]
        public byte use_2bit_TC { get; set; } = 0;//по 2 бита эСБР - 60 и голос енскому устройству по опросу

        /// <summary>
        /// A new group starts with this at zero.
        /// </summary>
        [DataMember]
        public byte gruop_in_use { get; set; } = 0;//используется ли

        /// <summary>
        /// Zero by default, like the other flags.
        /// </summary>
        [DataMember]
        public byte float_for_everyone_param { get; set; } = 0;//все параметры в group отсылаются как float

        /// <summary>
        /// Zero by default, like the other flags.
        /// </summary>
        [DataMember]
        public byte float_ { get; set; } = 0;//признак представления параметра типом с плавающей запятой

        /// <summary>для порта используется только 4 адаптивний портов – AND, OR, XOR бит маска на слейв порту</summary>
        [DataMember]
        public List<Tadaptive_algoritm> adaptive_algoritm { get; set; }

        /// <summary>для порта используется только 3 периодических портов – время с МС (в миллисекундах) и битовую маску выдачи 60 эСБР реальных а/в сигналов и команд на 512 слов. длинных эчбр–каналов.</summary>
        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; }

        /// <summary>для порта используется только по 2 бита TI на полный read32 ТС (для EHRC c маской. Для ЭПИС типов жесткая запись bit0 - реле 1; bit1 - реле 2</summary>
        [DataMember]
        public List<Tchanel_TI> chanel_TI { get; set; }

        /// <summary>Маска значимости входит в TSmodbus(TS) как TI</summary>
        [DataMember(Name = "TI")]
        public List<byte> InformationIndices { get; set; } //up to 32 byte   //don't add in gabrarite region!!!!

        /// <summary>Для 104 и MODBUS еСБР на коммерцию')//  список бит маск передачи фоновых данных</summary>
        [DataMember]
        public List<byte> mask_background { get; set; } //up to 301 blocks x 64 bit     //don't add in gabrarite region!!!!

        /// <summary>ТС маска на 100 гениальное резервирование)// list bit masks READ32  - EHRC</summary>
        [DataMember]
        public List<byte> mask100 { get; set; } //up to 301 blocks x 32 bit     //don't add in gabrarite region!!!!

        /// <summary>контроль ошибок - равен описанию 101 – стандарта</summary>
        /// <remarks>The mask101 is the error counter. Error counters with number from 0 to 255.
        /// At first in mask101  free band memory are should fill by 0xFF. When a value appears 
        /// in the next 0xFF should be inserted error counter. 
        /// If error counter is becoming equal 0xFF an error counter restart from 0.</remarks>
        [DataMember]
        public List<byte> mask101 { get; set; } //up to 301 blocks x 64 bit     //don't add in gabrarite region!!!!

        /// <summary>коэффициент для пересчета числа с плавающей точкой в целочисленный аналог с учетом масштабирования</summary>
        [DataMember(Name = "K")]
        public float Coefficient { get; set; }   //don't add in gabrarite region!!!!

        /// <summary>свернутое отображение</summary>
        [DataMember]
        public string string_group_descriptor { get; set; } = Properties.Localization.NewGroup;

        /// <summary>верхняя граница группы по в адрес на устройстве может отличаться</summary>
        [DataMember]
        public uint gr_upper_bound { get; set; } = 0;//  (ushort_groupe_index)
        /// <summary>нижняя граница группы по в адрес на устройстве может отличаться</summary>
        [DataMember]
        public uint gr_lower_bound { get; set; } = 0;//  (ushort_groupe_index)
    }
}
