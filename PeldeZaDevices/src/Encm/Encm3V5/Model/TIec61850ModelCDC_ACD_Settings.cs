/*
 * Builds a fixed data object from five pairs of children, each a BOOLEAN flag and an ENUMERATED
 * direction attribute, for general, phases A, B and C, and neutral, followed by q, t and five
 * string descriptors. The constructor creates every child, keeps each one in its own property and
 * appends it to the inherited Nodes collection. Unlike the edition-aware data objects beside it,
 * this layout does not depend on the model's IEC 61850 edition.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_ACD_Settings : TIec61850ModelCDC_NodeDO
{
    /// <summary>
    /// Each BOOLEAN flag is created just before its ENUMERATED direction partner, and the Add calls
    /// below keep that pairing, so the children run general, dirGeneral, phsA, dirPhsA and so on
    /// through to dirNeut.
    /// </summary>
    public TIec61850ModelCDC_ACD_Settings(Encm3V5Model model)
    {
        general = new TIec61850ModelCDC_NodeDA() { Name = "general", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        dirGeneral = new TIec61850ModelCDC_NodeDA() { Name = "dirGeneral", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        phsA = new TIec61850ModelCDC_NodeDA() { Name = "phsA", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        dirPhsA = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsA", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        phsB = new TIec61850ModelCDC_NodeDA() { Name = "phsB", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        dirPhsB = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsB", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        phsC = new TIec61850ModelCDC_NodeDA() { Name = "phsC", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        dirPhsC = new TIec61850ModelCDC_NodeDA() { Name = "dirPhsC", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        neut = new TIec61850ModelCDC_NodeDA() { Name = "neut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        dirNeut = new TIec61850ModelCDC_NodeDA() { Name = "dirNeut", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };

        // q and t get only a Name and no DataType here, so they keep whatever default
        // TIec61850ModelCDC_NodeDA gives them.
        q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
        t = new TIec61850ModelCDC_NodeDA() { Name = "t" };

        // d and the three namespace and name descriptors are VISIBLE_STRING, while dU alone is
        // UNICODE_STRING.
        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

        // The order of these Add calls sets the order of children in Nodes, and Nodes receives the
        // same instances that the properties hold.
        Nodes.Add(general);
        Nodes.Add(dirGeneral);

        Nodes.Add(phsA);
        Nodes.Add(dirPhsA);

        Nodes.Add(phsB);
        Nodes.Add(dirPhsB);

        Nodes.Add(phsC);
        Nodes.Add(dirPhsC);

        Nodes.Add(neut);
        Nodes.Add(dirNeut);

        Nodes.Add(q);
        Nodes.Add(t);

        Nodes.Add(d);
        Nodes.Add(dU);
        Nodes.Add(cdcNs);
        Nodes.Add(cdcName);
        Nodes.Add(dataNs);
    }


    /// <summary>
    /// These auto-properties do not touch Nodes. Assigning a new attribute after construction
    /// changes the property, but the instance the constructor added stays in Nodes.
    /// </summary>
    public TIec61850ModelCDC_NodeDA general { get; set; }
    public TIec61850ModelCDC_NodeDA dirGeneral { get; set; }

    public TIec61850ModelCDC_NodeDA phsA { get; set; }
    public TIec61850ModelCDC_NodeDA dirPhsA { get; set; }

    public TIec61850ModelCDC_NodeDA phsB { get; set; }
    public TIec61850ModelCDC_NodeDA dirPhsB { get; set; }

    public TIec61850ModelCDC_NodeDA phsC { get; set; }
    public TIec61850ModelCDC_NodeDA dirPhsC { get; set; }

    public TIec61850ModelCDC_NodeDA neut { get; set; }
    public TIec61850ModelCDC_NodeDA dirNeut { get; set; }

    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }

    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }
}
