namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// A data object (DO) or a constructed attribute of the tree. Numbered objects (AnIn1,
    /// SPCSO2, ...) keep their base name and carry the number in Index.
    /// </summary>
    public class Iec61850DataObject : ModelNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataObject;

        public Iec61850DataObject(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, string name, bool mandatory) : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }

        /// <summary>
        /// The name without its instance number: "AnIn" for AnIn3.
        /// </summary>
        public string BaseName => base.Name;

        private int _index;
        /// <summary>
        /// Instance number of a numbered object; 0 for the others.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                UpdateName();
            }
        }

        public override string Name
        {
            get { return Index > 0 ? base.Name + Index : base.Name; }
            set { base.Name = value; }
        }
    }
}
