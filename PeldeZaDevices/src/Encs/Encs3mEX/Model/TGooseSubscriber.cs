using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// One GOOSE subscription: how incoming packets are checked, where they come from, and which
    /// external inputs they feed.
    /// </summary>
    [DataContract]
    public class TGooseSubscriber
    {
        /// <summary>seria index in Catalog, build in</summary>
        public ushort GooseSubscriberSetting_HeapIndex { get; set; }
        /// <summary>seria index in Catalog, build in</summary>
        public ushort ExternalDI_HeapIndex { get; set; }
        /// <summary>seria index in Catalog, build in</summary>
        public ushort ExternalAI_HeapIndex { get; set; }
        /// <summary>0 - проверять id отправителя, 1 -не</summary>
        [DataMember]
        public byte ignorVLAN { get; set; }

        /// <summary>источник пакетов: 0 - от других устройств по сети;1 - от внутренней логики устройства 3MDO;2 - генерировать маскировочные пакеты;5 - чтение стриниц конфигурации в цикле</summary>
        [DataMember]
        public byte useSrcAddr { get; set; } = 0;

        /// <summary>
        /// Defaults to zero.
        /// </summary>
        [DataMember]
        public byte enableTestMode { get; set; } = 0;

        /// <summary>
        /// Has no initializer, so it starts at zero like checkTest.
        /// </summary>
        [DataMember]
        public byte checkTime { get; set; }   // проверять время

        /// <summary>проверять битtest в пактете</summary>
        [DataMember]
        public byte checkTest { get; set; }

        /// <summary>Считывается из HEAP на ...</summary>
        [DataMember(Name = "Ied")]
        public string IedName { get; set; }

        /// <summary>Не используется ENKS</summary>
        [DataMember(Name = "Ld")]
        public string LogicalDeviceName { get; set; }

        /// <summary>Идентификатор подписки</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Имя gocd в передающем устройстве</summary>
        [DataMember(Name = "GoID")]
        public string GooseId { get; set; }

        /// <summary>Не используетсяимя директории в LD</summary>
        [DataMember]
        public string DataSet { get; set; }

        /// <summary>Номер ревизии полей настройки подписки</summary>
        [DataMember]
        public uint ConfRev { get; set; }

        /// <summary>Удаленный мак адрес передающего устройства</summary>
        [DataMember]
        public MAC_adr SrcAddr { get; set; }

        /// <summary>Наша логическая адресация: МАС подписки</summary>
        [DataMember]
        public TDstAddress DstAddress { get; set; }

        /// <summary>Внешние вводы</summary>
        [DataMember]
        public List<TExternalParameter> ExternalDI { get; set; }

        /// <summary>Внешние вводы</summary>
        [DataMember]
        public List<TExternalParameter> ExternalAI { get; set; }
    }
}
