/*
 * Builds the data object for phase-to-phase values from three complex measured value children,
 * phsAB, phsBC and phsCA, followed by angRef and the description and namespace attributes. Each
 * phase child is a full CMV tree built from the same model, so the edition choice is made inside
 * each of them. This class has no edition check of its own and appends its nine children in one
 * fixed sequence.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_DEL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings PhaseAB { get; set; }
        public TIec61850ModelCDC_CMV_Settings PhaseBC { get; set; }
        public TIec61850ModelCDC_CMV_Settings PhaseCA { get; set; }
        public TIec61850ModelCDC_NodeDA angRef { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA DescriptionUnicode { get; set; }
        public TIec61850ModelCDC_NodeDA CdcNamespace { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        /// <summary>
        /// Узел «Межфазное напряжение»
        /// </summary>
        public TIec61850ModelCDC_DEL_Settings(Encm3V5Model model)
        {
            // Three separate CMV instances are created, so a change to one phase's nodes does not
            // reach the other two.
            this.PhaseAB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsAB" };
            this.PhaseBC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsBC" };
            this.PhaseCA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsCA" };
            this.angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            this.Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.DescriptionUnicode = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            this.CdcNamespace = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            this.dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // Children are appended in this sequence whatever the edition, phases first and
            // namespace attributes last.
            this.Nodes.Add(this.PhaseAB);
            this.Nodes.Add(this.PhaseBC);
            this.Nodes.Add(this.PhaseCA);
            this.Nodes.Add(this.angRef);
            this.Nodes.Add(this.Description);
            this.Nodes.Add(this.DescriptionUnicode);
            this.Nodes.Add(this.CdcNamespace);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }

    }
}
