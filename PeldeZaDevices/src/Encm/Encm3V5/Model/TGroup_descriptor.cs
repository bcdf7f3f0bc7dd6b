using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Serialized with DataContractSerializer. That serializer does not run the constructor when
    /// reading, so the default description is applied only to groups created in code.
    /// </summary>
    [DataContract]
    public class TGroup_descriptor
    {
        /// <summary>
        /// A new group gets the localized default caption so it shows a readable name before the
        /// user renames it.
        /// </summary>
        public TGroup_descriptor()
        {
            string_group_descriptor = Localization.NewGroup;
        }

        /// <summary>
        /// Per the existing comment, 0 is click TC, 1 is polled TC and 2 is TI. Other members of
        /// the group are read according to this value.
        /// </summary>
        [DataMember]
        public byte type { get; set; } //Тип группы 0-TC_клик 1-TC_опроса 2-TI
        [DataMember]
        public byte sign { get; set; } //знаковость 0 - беззнаковый, 1 - знаковый
        [DataMember]
        public byte use_float_to_transmit { get; set; } //использовать для передачи float
        [DataMember]
        public byte not_copmress_algoritm { get; set; } //не использовать метод сжатия
        [DataMember]
        public byte use_2bit_TC { get; set; } //использовать ТС по 2 бита
        [DataMember]
        public byte gruop_in_use { get; set; } //группа используется
        [DataMember]
        public byte float_for_everyone_param { get; set; } //все параметры группы - float
        [DataMember]
        public byte float_ { get; set; } //параметр группы со знаком float
        /// <summary>
        /// Left null by the constructor. It is filled only by whoever builds or deserializes the
        /// group, so callers must not assume a list is present.
        /// </summary>
        [DataMember]
        public List<Tadaptive_algoritm> adaptive_algoritm { get; set; } 
        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; } // параметры переодического алгоритма
        [DataMember] public List<Tchanel_TI> chanel_TI { get; set; } //последовательности каналов для измерения по модулю
        [DataMember]
        public List<byte> TI { get; set; } //последовательности ТИ каждой группы
        [DataMember]
        public List<byte> mask_background { get; set; } // маска проверки фона ТС
        [DataMember]
        public List<byte> mask100 { get; set; } // маска проверки 100 без зубчика ТС
        [DataMember]
        public List<byte> mask101 { get; set; } // маска проверки 101 без зубчика ТС
        [DataMember]
        public float K { get; set; } // коэф. c плав. точкой
        [DataMember]
        public string string_group_descriptor { get; set; } // описание групп
    }
}
