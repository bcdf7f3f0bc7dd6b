/*
 * Builds a data object for an analogue measurement. Its children are instMag, mag and subMag as
 * analogue value composites; range, quality, time and substitution attributes; units, deadbands,
 * scaling and range configuration; a sampling rate; and string descriptors. The constructor
 * creates every child, passing the model to the composite ones, and then appends them to the
 * inherited Nodes collection. The two layouts chosen by the model's IEC 61850 edition differ only
 * in blkEna, a BOOLEAN added right after subID when a standard is set and its edition is not
 * Edition 1.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_MV_Settings : TIec61850ModelCDC_NodeDO
{
    /// <summary>
    /// The model is used both for the edition check below and as the constructor argument of each
    /// composite child: the analogue values, units, sVC and rangeC.
    /// </summary>
    public TIec61850ModelCDC_MV_Settings(Encm3V5Model model)
    {
        // instMag, mag and subMag share one composite type and are built from the same model, so
        // they differ only by Name.
        instMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "instMag" };
        mag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "mag" };
        range = new TIec61850ModelCDC_NodeDA() { Name = "range", DataType = TIec61850ModelCDC_DataTypeEnum.ENUMERATED };
        // q, t and subQ get only a Name, so their DataType is whatever the
        // TIec61850ModelCDC_NodeDA default is.
        q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
        t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
        subEna = new TIec61850ModelCDC_NodeDA() { Name = "subEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        subMag = new TIec61850ModelCDC_AnalogueValue_Settings(model) { Name = "subMag" };
        subQ = new TIec61850ModelCDC_NodeDA() { Name = "subQ" };
        subID = new TIec61850ModelCDC_NodeDA() { Name = "subID", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

        units = new TIec61850ModelCDC_Unit_Settings(model) { Name = "units" };

        // db, zeroDb and smpRate are typed INT32U, the IEC 61850 unsigned 32-bit basic type.
        db = new TIec61850ModelCDC_NodeDA() { Name = "db", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };
        zeroDb = new TIec61850ModelCDC_NodeDA() { Name = "zeroDb", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

        sVC = new TIec61850ModelCDC_ScaledValueConfig_Settings(model) { Name = "sVC" };
        rangeC = new TIec61850ModelCDC_RangeConfig_Settings(model) { Name = "rangeC" };
        smpRate = new TIec61850ModelCDC_NodeDA() { Name = "smpRate", DataType = TIec61850ModelCDC_DataTypeEnum.INT32U };

        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        // blkEna is always created and stored in its property, but it becomes a child in Nodes
        // only under the second branch.
        blkEna = new TIec61850ModelCDC_NodeDA() { Name = "blkEna", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

        // A null Standart falls into this first branch, so a model without a standard gets the
        // layout without blkEna.
        if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
        {
            Nodes.Add(instMag);
            Nodes.Add(mag);
            Nodes.Add(range);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(subEna);
            Nodes.Add(subMag);
            Nodes.Add(subQ);
            Nodes.Add(subID);

            Nodes.Add(units);
            Nodes.Add(db);
            Nodes.Add(zeroDb);

            Nodes.Add(sVC);
            Nodes.Add(rangeC);
            Nodes.Add(smpRate);

            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        else
        {
            // Apart from blkEna, this list matches the first branch entry for entry, so the two
            // layouts differ by one child, placed after subID, and every later child sits one
            // position further on.
            Nodes.Add(instMag);
            Nodes.Add(mag);
            Nodes.Add(range);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(subEna);
            Nodes.Add(subMag);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(blkEna);

            Nodes.Add(units);
            Nodes.Add(db);
            Nodes.Add(zeroDb);

            Nodes.Add(sVC);
            Nodes.Add(rangeC);
            Nodes.Add(smpRate);

            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }

    /// <summary>
    /// These setters leave Nodes untouched, so replacing a child through its property after
    /// construction does not replace the instance already in Nodes.
    /// </summary>
    public TIec61850ModelCDC_AnalogueValue_Settings instMag { get; set; }
    public TIec61850ModelCDC_AnalogueValue_Settings mag { get; set; }
    public TIec61850ModelCDC_NodeDA range { get; set; }
    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }
    public TIec61850ModelCDC_NodeDA subEna { get; set; }
    public TIec61850ModelCDC_AnalogueValue_Settings subMag { get; set; }
    public TIec61850ModelCDC_NodeDA subQ { get; set; }
    public TIec61850ModelCDC_NodeDA subID { get; set; }
    public TIec61850ModelCDC_NodeDA blkEna { get; set; }
    public TIec61850ModelCDC_Unit_Settings units { get; set; }
    public TIec61850ModelCDC_NodeDA db { get; set; }
    public TIec61850ModelCDC_NodeDA zeroDb { get; set; }
    public TIec61850ModelCDC_ScaledValueConfig_Settings sVC { get; set; }
    public TIec61850ModelCDC_RangeConfig_Settings rangeC { get; set; }
    public TIec61850ModelCDC_NodeDA smpRate { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }
}
