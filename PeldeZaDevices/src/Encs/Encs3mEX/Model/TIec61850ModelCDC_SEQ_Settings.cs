/*
 * Builds the child tree for a SEQ settings data object. It holds three CMV_Settings sequence
 * components, two enumerated attributes seqT and phsRef, and the description and namespace
 * strings. The constructor creates every child with its wire name and data type and appends all
 * ten to Nodes in one fixed order. No firmware or edition check changes the layout.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
/************************************************************
 * MMXU - Mearurements Unit
 * ******************************************/

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract()]
    public class TIec61850ModelCDC_SEQ_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings Component1 { get; set; }
        public TIec61850ModelCDC_CMV_Settings Component2 { get; set; }
        public TIec61850ModelCDC_CMV_Settings Component3 { get; set; }
        public TIec61850ModelCDC_NodeDA seqT { get; set; }
        public TIec61850ModelCDC_NodeDA phsRef { get; set; }
        public TIec61850ModelCDC_NodeDA Description { get; set; }
        public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
        public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
        public TIec61850ModelCDC_NodeDA cdcName { get; set; }
        public TIec61850ModelCDC_NodeDA dataNs { get; set; }

        public TIec61850ModelCDC_SEQ_Settings(Encs3mEXModel model)
        {
            // The properties Component1 to Component3 carry the short Names c1 to c3, and
            // Description and UnicodeDescription further down carry d and dU. Any lookup by Name
            // must therefore use the short forms, not the property names.
            Component1 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c1" };
            Component2 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c2" };
            Component3 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c3" };
            seqT = new TIec61850ModelCDC_NodeDA() { Name = "seqT", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            phsRef = new TIec61850ModelCDC_NodeDA() { Name = "phsRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
            Description = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            UnicodeDescription = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
            cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
            dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

            // The order of these calls is the order of the children in Nodes: components first,
            // then seqT and phsRef, then the strings.
            Nodes.Add(Component1);
            Nodes.Add(Component2);
            Nodes.Add(Component3);
            Nodes.Add(seqT);
            Nodes.Add(phsRef);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);

        }
    }
}
