namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Объект данных (DO) или структура атрибутов. Numbered objects (AnIn1, SPCSO2 ...) keep their
    /// base name and get the index appended to it.
    /// </summary>
    public class Iec61850DataObject : ModelNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataObject;

        /// <summary>
        /// Имя без номера
        /// </summary>
        public string BaseName { get; set; }

        private byte _index;
        /// <summary>
        /// Номер объекта (0 - без номера)
        /// </summary>
        public byte Index
        {
            get => _index;
            set
            {
                _index = value;
                UpdateName();
            }
        }

        public override string Name
        {
            get => Index > 0 ? BaseName + Index : BaseName;
            set
            {
                BaseName = value;
                UpdateName();
            }
        }

        public Iec61850DataObject(ModelNode parentNode, string name)
            : this(parentNode, name, false)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            BaseName = name;
        }
    }
}
