using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    //Отдельный субъект публикации
    [DataContract]
    public class TIec61850SettingsGooosePublisher
    {
        /// <summary>
        /// Index of the Ethernet port to publish on.
        /// </summary>
        [DataMember]
        public byte EthIndex { get; set; }

        //Логический узел
        //Сведения о местоположении логического узла LLN0
        [DataMember]
        public byte Ld { get; set; }
        [DataMember]
        public byte Ln { get; set; }
        [DataMember]
        public byte Ln_i { get; set; }
        //Признак активности
        [DataMember]
        public bool Enable { get; set; }
        //Имя субъекта публикации
        [DataMember]
        public string Name { get; set; }
        //Идентификатор блока управления
        [DataMember]
        public string GoID { get; set; }
        //Индекс набора данных
        [DataMember]
        public byte DataSet { get; set; }
        //Номер ревизии набора данных
        [DataMember]
        public uint ConfRev { get; set; }

        //Адрес назначения
        [DataMember]
        public TIec61850SettingsDstAddress DstAddress { get; set; }
    }
}
