using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// A data object of a common data class. Subclasses create their attributes in the
    /// constructor and list those of the current edition in InitNodes.
    /// </summary>
    public class CDC : Iec61850DataObject
    {
        public CDC(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
        }

        public virtual tCDCEnum cdc => default(tCDCEnum);

        /// <summary>
        /// The object is an extension of the standard class: cdcNs and cdcName are used.
        /// </summary>
        public bool IsExCDC { get; set; }

        /// <summary>
        /// The attributes are extended: dataNs is used (corporate profile).
        /// </summary>
        public bool IsExData { get; set; }

        /// <summary>
        /// The object belongs to an extended logical node.
        /// </summary>
        public bool IsExLN { get; set; }

        public void Init()
        {
            InitNodes();
        }

        public virtual void InitNodes()
        {
        }

        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}
