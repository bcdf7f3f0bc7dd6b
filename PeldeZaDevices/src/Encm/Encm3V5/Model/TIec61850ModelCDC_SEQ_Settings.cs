/*
 * Builds a data object made of three CMV composites (c1, c2 and c3), two ENUMERATED attributes
 * (seqT and phsRef) and the five string descriptors, all appended to the inherited Nodes
 * collection in the order they are created. The layout is fixed. The model is only passed on to
 * the three CMV children, which are built the same way apart from their Name.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_SEQ_Settings : TIec61850ModelCDC_NodeDO
{
    public TIec61850ModelCDC_SEQ_Settings(Encm3V5Model model)
    {
        c1 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c1" };
        c2 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c2" };
        c3 = new TIec61850ModelCDC_CMV_Settings(model) { Name = "c3" };

        // seqT and phsRef get only the ENUMERATED type here, and no enumeration values are
        // attached to them in this constructor.
        seqT = new TIec61850ModelCDC_NodeDA() { Name = "seqT", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
        phsRef = new TIec61850ModelCDC_NodeDA() { Name = "phsRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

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

    /// <summary>
    /// Reassigning a property after construction leaves the original child in Nodes, since only the
    /// constructor adds to it.
    /// </summary>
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
}
