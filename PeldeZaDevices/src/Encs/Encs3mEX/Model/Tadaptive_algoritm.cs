using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Extensions;


namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Compression thresholds for one group. Each threshold is kept in three forms: a ushort, a
    /// uint with the _l suffix, and a float with the _f suffix.
    /// </summary>
    [DataContract]
    public class Tadaptive_algoritm
    {
        /// <summary>абсолютный признак запуска алгоритма сжатия для группы</summary>
        [DataMember]
        public byte absolut_adaptiv_algoritm { get; set; } = 0;

        /// <summary>относительный признак запуска алгоритма сжатия для группы</summary>
        [DataMember]
        public byte relative_adaptiv_algoritm { get; set; } = 0;

        /// <summary>признак комп¬рессии по принад¬лежности вычисленных по алгоритму значений границам заданного диапазона (внутрь дипазона - исключая границы)</summary>
        [DataMember]
        public byte limit_adaptiv_algoritm { get; set; } = 0;
        /// <summary>integer в mSec_cadr если ((ENKS & bighbord) == 2) высчитывается по цадр_num_absolut_delta если запущен алгоритм сжатия или признака ((ENKS & bighbord) == 1)</summary>
        [DataMember]
        public ushort delta_absolut { get; set; } = 0;

        /// <summary>для portE для UV4-20 (16bit) и SPN A-J (24bit)</summary>
        [DataMember]
        public uint delta_absolut_l { get; set; } = 0;

        /// <summary>float в единицев к ADC_coeff только для float group</summary>
        [DataMember]
        public float delta_absolut_f { get; set; } = 0;  //don't add in gabrarite region!!!!

        /// <summary>в процентах от потенциала преобразователя если относительный к_адаптивный алгоритм является истинным в момент преобразования величина верхней и нижней границы максимума АЦП, RDS(on) открытого канала коммутатора сигналов аналогового мультиплексора, максимальное входное напряжение операционного усилителя АЦП, прецизионного сопротивления для преобразователей тока, базового доп напряжения 2%</summary>
        [DataMember]
        public ushort delta_relative { get; set; } = 0;

        /// <summary>относит качественных параметров в процентах</summary>
        [DataMember]
        public uint delta_relative_l { get; set; } = 0;

        /// <summary>float в процентах таблицы преобразования на коофф</summary>
        [DataMember]
        public float delta_relative_f { get; set; } = 0;  //don't add in gabrarite region!!!!

        /// <summary>верхняя сигнализируемая граница гистерезиса при пороге сжатия</summary>
        [DataMember]
        public ushort upper_bound { get; set; } = 0;

        /// <summary>for store  </summary>
        [DataMember]
        public uint upper_bound_l { get; set; } = 0;

        /// <summary>float в единицах к ADC_coeff</summary>
        [DataMember]
        public float upper_bound_f { get; set; } = 0;  //don't add in gabrarite region!!!!

        /// <summary>нижняя сигнализируемая граница гистерезиса при пороге сжатия</summary>
        [DataMember]
        public ushort lower_bound { get; set; } = 0;

        /// <summary>for store  </summary>
        [DataMember]
        public uint lower_bound_l { get; set; } = 0;

        /// <summary>float в единицах к ADC_coeff</summary>
        [DataMember]
        public float lower_bound_f { get; set; } = 0;  //don't add in gabrarite region!!!!

        /// <summary>up to 301 blocks x 32 bit маска значимости с бита</summary>
        [DataMember]
        public List<byte> mask { get; set; } //up to 301 blocks x 32 bit     //don't add in gabrarite region!!!!
    }

}
