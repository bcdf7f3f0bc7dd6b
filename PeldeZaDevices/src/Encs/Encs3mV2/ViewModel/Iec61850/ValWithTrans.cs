/*
 * Represents an IEC 61850 value-with-transient-indication structure: a posVal attribute and a
 * transInd flag. Both are created under the functional constraint that the owning data object
 * passes in. The constructor builds both, then Init fills Nodes with posVal followed by transInd.
 * UpdateEditionCurrentNode is empty, so the children never change with the edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ValWithTrans : Iec61850DataObject
    {
        public DA_ValWithTrans_posVal posVal { get; set; }
        public DA_BOOLEAN transInd { get; set; }

        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {

        }
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {

            posVal = new DA_ValWithTrans_posVal(this, fc, "posVal", true);
            transInd = new DA_BOOLEAN(this, fc, "transInd");

            Init();
        }

        public void InitNodes()
        {
            // Clearing first keeps a repeated call from listing both children twice.
            Nodes.Clear();

            Nodes.Add(posVal);
            Nodes.Add(transInd);

        }

        public void Init()
        {

            InitNodes();
        }

        public override void UpdateEditionCurrentNode()
        {
        }
    }
}
