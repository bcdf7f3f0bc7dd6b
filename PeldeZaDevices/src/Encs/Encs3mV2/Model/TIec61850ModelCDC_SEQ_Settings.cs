/*
 * Builds a data object from three composite children, c1, c2 and c3, each a
 * TIec61850ModelCDC_CMV_Settings constructed with the model. These are followed by two ENUMERATED
 * leaves and five text leaves. All ten are appended to the inherited Nodes list in creation order.
 * No edition check is made, so every model gets the same layout.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    [DataContract]
    public class TIec61850ModelCDC_SEQ_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings c1 { get; set; }
        public TIec61850ModelCDC_CMV_Settings c2 { get; set; }
        public TIec61850ModelCDC_CMV_Settings c3 { get; set; }
        public TIec61850ModelCDC_NodeDA seqT { get; set; }
        public TIec61850ModelCDC_NodeDA phsRef { get; set; }
        public TIec61850ModelCDC_NodeDA d { get; set; }
        public TIec61850ModelCDC_NodeDA dU { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_SEQ_Settings(Encs3mV2Model model) : base()
        {
            // The model is handed only to the three CMV children; this class reads nothing from it
            // directly.
            c1 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c1" };
            c2 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c2" };
            c3 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c3" };
            // seqT and phsRef are both ENUMERATED. Which values they take is not set here.
            seqT = new TIec61850ModelCDC_NodeDA() { Name = "seqT", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            phsRef = new TIec61850ModelCDC_NodeDA() { Name = "phsRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // c1 to c3 come first in Nodes, in numeric order, ahead of all the leaves.
            Nodes.Add(c1);
            Nodes.Add(c2);
            Nodes.Add(c3);
            Nodes.Add(seqT);
            Nodes.Add(phsRef);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}
