using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Значение перечисления для выпадающих списков: индекс в последовательности, индекс, код в конфигурации, тексты
    /// </summary>
    public class EnumDescriptor : NotifyPropertyChanged
    {
        /// <summary>
        /// Индекс последовательности
        /// </summary>
        public byte SeqIndex { get; set; }

        /// <summary>
        /// Индекс
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Индекс Enum (значение, которое пишется в конфигурацию)
        /// </summary>
        public byte EnumIndex { get; set; }

        /// <summary>
        /// Краткое описание
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// Полное описание
        /// </summary>
        public string Description { get; set; }

        public EnumDescriptor(byte _seqIndex, int _index, byte _enumIndex, string _shortDescription, string _description)
        {
            SeqIndex = _seqIndex;
            EnumIndex = _enumIndex;
            Index = _index;
            ShortDescription = _shortDescription;
            Description = _description;
        }

        /// <summary>
        /// Обновить описание (сеттеры описаний не извещают сами)
        /// </summary>
        public void UpdateDescription()
        {
            OnPropertyChanged("ShortDescription");
            OnPropertyChanged("Description");
        }
    }

    /// <summary>
    /// Элемент списка выбора: индекс и тексты
    /// </summary>
    public class ItemDescriptor : NotifyPropertyChanged
    {
        public int Index { get; set; }

        public string ShortDescription { get; set; }

        public string Description { get; set; }

        public ItemDescriptor(int _index, string _shortDescription, string _description)
        {
            Index = _index;
            ShortDescription = _shortDescription;
            Description = _description;
        }

        public void UpdateDescription()
        {
            OnPropertyChanged("ShortDescription");
            OnPropertyChanged("Description");
        }
    }

    /// <summary>
    /// Описатель типа контролируемого устройства
    /// </summary>
    public class PollingDeviceDescriptor
    {
        /// <summary>
        /// Индекс типа КД (код в конфигурации)
        /// </summary>
        public byte TypeIndex { get; set; }

        public TypePollingDeviceEnum Type { get; set; }

        public string Description { get; set; }

        public PollingDeviceDescriptor(byte typeIndex, TypePollingDeviceEnum type, string description)
        {
            TypeIndex = typeIndex;
            Type = type;
            Description = description;
        }
    }

    /// <summary>
    /// Описатель типа кадров: тип кадра, тип группы, идентификатор типа МЭК 104 и описание
    /// </summary>
    public class KadrTypeDescriptor
    {
        public KadrTypeEnum Type { get; set; }

        public GroupTypeEnum GroupType { get; set; }

        public byte ShortDescription { get; set; }

        public string Description { get; set; }

        public KadrTypeDescriptor(KadrTypeEnum _type, GroupTypeEnum _groupType, byte _shortDescription, string _description)
        {
            Type = _type;
            GroupType = _groupType;
            ShortDescription = _shortDescription;
            Description = _description;
        }
    }
}
