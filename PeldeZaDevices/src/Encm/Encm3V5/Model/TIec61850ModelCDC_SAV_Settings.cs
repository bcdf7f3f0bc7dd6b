/*
 * Builds a data object with one fixed child layout: an instMag analogue value, quality, time,
 * units, scaling configuration, min and max analogue values, and the five string descriptors. The
 * constructor creates each child, passing the model to the composite ones, and appends all of them
 * to the inherited Nodes collection. Unlike several of its sibling data objects, this layout does
 * not depend on the model's IEC 61850 edition.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_SAV_Settings : TIec61850ModelCDC_NodeDO
{
    public TIec61850ModelCDC_SAV_Settings(Encm3V5Model model)
    {
        instMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "instMag" };
        // q and t get only a Name, so their DataType is left at the TIec61850ModelCDC_NodeDA
        // default.
        q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
        t = new TIec61850ModelCDC_NodeDA() { Name = "t" };

        units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

        sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };

        // min and max are built the same way as instMag, from the same composite type and the same
        // model, and differ only by Name.
        min = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "min" };
        max = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "max" };

        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

        // The Add order sets the child order: instMag, q, t, units, sVC, min, max, then the
        // descriptors.
        Nodes.Add(instMag);
        Nodes.Add(q);
        Nodes.Add(t);

        Nodes.Add(units);

        Nodes.Add(sVC);

        Nodes.Add(min);
        Nodes.Add(max);

        Nodes.Add(d);
        Nodes.Add(dU);
        Nodes.Add(cdcNs);
        Nodes.Add(cdcName);
        Nodes.Add(dataNs);
    }

    /// <summary>
    /// Reassigning one of these properties after construction does not update Nodes, because only
    /// the constructor adds to it.
    /// </summary>
    public TIec61850ModelCDC_AnalogueValue_Settings instMag { get; set; }
    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }
    public TIec61850ModelCDC_Unit_Settings units { get; set; }
    public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
    public TIec61850ModelCDC_AnalogueValue_Settings min { get; set; }
    public TIec61850ModelCDC_AnalogueValue_Settings max { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }
}
