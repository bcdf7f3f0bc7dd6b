/*
 * Builds a data object of six CMV composites (phsA, phsB, phsC, neut, net and res), followed by
 * angRef and the five string descriptors, and picks its layout from the model's IEC 61850 edition.
 * Every child is created up front and kept in a property. The constructor then appends either the
 * Edition 1 list or, for any other edition, the same list with the BOOLEAN phsToNeut inserted
 * right after angRef. A model with no standard set is treated as Edition 1.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_WYE_Settings : TIec61850ModelCDC_NodeDO
{
    public TIec61850ModelCDC_WYE_Settings(Encm3V5Model model)
    {
        // All six CMV children are built from the same model and differ only by Name.
        phsA = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsA" };
        phsB = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsB" };
        phsC = new TIec61850ModelCDC_CMV_Settings(model) { Name = "phsC" };
        neut = new TIec61850ModelCDC_CMV_Settings(model) { Name = "neut" };
        net = new TIec61850ModelCDC_CMV_Settings(model) { Name = "net" };
        res = new TIec61850ModelCDC_CMV_Settings(model) { Name = "res" };

        angRef = new TIec61850ModelCDC_NodeDA() { Name = "angRef", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

        // phsToNeut is created for every edition, so its property is non-null after construction,
        // though it becomes a child in Nodes only outside Edition 1.
        phsToNeut = new TIec61850ModelCDC_NodeDA() { Name = "phsToNeut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

        if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
        {
            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);
            Nodes.Add(neut);
            Nodes.Add(net);
            Nodes.Add(res);

            Nodes.Add(angRef);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        else
        {
            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);
            Nodes.Add(neut);
            Nodes.Add(net);
            Nodes.Add(res);

            Nodes.Add(angRef);
            // Placing phsToNeut here puts it between angRef and d, so every later child sits one
            // position further on than in the Edition 1 list.
            Nodes.Add(phsToNeut);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// These are plain auto-properties, so reassigning one after construction does not change the
    /// child already added to Nodes.
    /// </summary>
    public TIec61850ModelCDC_CMV_Settings phsA { get; set; }
    public TIec61850ModelCDC_CMV_Settings phsB { get; set; }
    public TIec61850ModelCDC_CMV_Settings phsC { get; set; }
    public TIec61850ModelCDC_CMV_Settings neut { get; set; }
    public TIec61850ModelCDC_CMV_Settings net { get; set; }
    public TIec61850ModelCDC_CMV_Settings res { get; set; }
    public TIec61850ModelCDC_NodeDA angRef { get; set; }
    public TIec61850ModelCDC_NodeDA phsToNeut { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }
}
