/*
 * A composite attribute with two children, posVal and transInd. Both are created with the
 * functional constraint passed to this object, so the whole composite shares it. The constructor
 * builds them and calls Init, which runs InitNodes to clear Nodes and add posVal then transInd.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ValWithTrans : Iec61850DataObject
    {
        public DA_ValWithTrans_posVal posVal { get; set; }
        public DA_BOOLEAN transInd { get; set; }
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name) :this(parentNode, fc, name, false)
        {

        }
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            this.posVal = new DA_ValWithTrans_posVal(this, fc, "posVal", true);
            this.transInd = new DA_BOOLEAN(this, fc, "transInd");
            this.Init();
        }
        public void InitNodes()
        {
            this.Nodes.Clear();
            this.Nodes.Add(posVal);
            this.Nodes.Add(transInd);
        }
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// The body is empty, so the two children set at construction stay the same under every
        /// edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            
        }
    }
}
