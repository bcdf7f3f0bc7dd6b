/*
 * Builds a data object of BOOLEAN flags for general, the three phases and neutral, plus quality,
 * time and string descriptors, and chooses its child layout from the model's IEC 61850 edition.
 * The constructor first creates every possible child, including ones that only one layout uses,
 * and then appends a subset of them to the inherited Nodes collection. With no standard
 * configured, or with Edition 1, the layout carries a single operTm. With any other edition it
 * drops operTm and carries instead an originSrc originator object and operTmPhsA, operTmPhsB and
 * operTmPhsC.
 */
using System.Runtime.Serialization;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TIec61850ModelCDC_ACT_Settings : TIec61850ModelCDC_NodeDO
{
    /// <summary>
    /// The model is read for its IEC 61850 standard setting and is also passed to the constructor
    /// of the originator child.
    /// </summary>
    public TIec61850ModelCDC_ACT_Settings(Encm3V5Model model)
    {
        general = new TIec61850ModelCDC_NodeDA() { Name = "general", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

        phsA = new TIec61850ModelCDC_NodeDA() { Name = "phsA", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        phsB = new TIec61850ModelCDC_NodeDA() { Name = "phsB", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };
        phsC = new TIec61850ModelCDC_NodeDA() { Name = "phsC", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

        neut = new TIec61850ModelCDC_NodeDA() { Name = "neut", DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN };

        // q, t, operTm and the operTmPhs attributes get only a Name, so their DataType stays at
        // the TIec61850ModelCDC_NodeDA default.
        q = new TIec61850ModelCDC_NodeDA() { Name = "q" };
        t = new TIec61850ModelCDC_NodeDA() { Name = "t" };
        operTm = new TIec61850ModelCDC_NodeDA() { Name = "operTm" };

        d = new TIec61850ModelCDC_NodeDA() { Name = "d", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dU = new TIec61850ModelCDC_NodeDA() { Name = "dU", DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING };
        cdcNs = new TIec61850ModelCDC_NodeDA() { Name = "cdcNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        cdcName = new TIec61850ModelCDC_NodeDA() { Name = "cdcName", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };
        dataNs = new TIec61850ModelCDC_NodeDA() { Name = "dataNs", DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING };

        // originSrc is a composite built from the model rather than a plain attribute, yet it goes
        // into Nodes next to the NodeDA children.
        originSrc = new TIec61850ModelCDC_Originator_Settings(model) { Name = "originSrc" };

        operTmPhsA = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsA" };
        operTmPhsB = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsB" };
        operTmPhsC = new TIec61850ModelCDC_NodeDA() { Name = "operTmPhsC" };

        // A null Standart is treated like Edition 1, so a model with no standard set gets the
        // first layout. Both branches add general through t in the same order and end with the
        // same five string descriptors.
        if ((model.Iec61850.Standart == null) || (model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1))
        {
            Nodes.Add(general);

            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);

            Nodes.Add(neut);

            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(operTm);

            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        else
        {
            Nodes.Add(general);

            Nodes.Add(phsA);
            Nodes.Add(phsB);
            Nodes.Add(phsC);

            Nodes.Add(neut);

            Nodes.Add(q);
            Nodes.Add(t);

            Nodes.Add(originSrc);

            Nodes.Add(operTmPhsA);
            Nodes.Add(operTmPhsB);
            Nodes.Add(operTmPhsC);

            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }


    /// <summary>
    /// Every property is assigned in the constructor even when its child is left out of Nodes. For
    /// example, operTm is non-null under later editions even though it is not a child then.
    /// Reassigning a property later does not change Nodes.
    /// </summary>
    public TIec61850ModelCDC_NodeDA general { get; set; }

    public TIec61850ModelCDC_NodeDA phsA { get; set; }
    public TIec61850ModelCDC_NodeDA phsB { get; set; }
    public TIec61850ModelCDC_NodeDA phsC { get; set; }

    public TIec61850ModelCDC_NodeDA neut { get; set; }

    public TIec61850ModelCDC_NodeDA q { get; set; }
    public TIec61850ModelCDC_NodeDA t { get; set; }

    public TIec61850ModelCDC_Originator_Settings originSrc { get; set; }

    public TIec61850ModelCDC_NodeDA operTmPhsA { get; set; }
    public TIec61850ModelCDC_NodeDA operTmPhsB { get; set; }
    public TIec61850ModelCDC_NodeDA operTmPhsC { get; set; }
    public TIec61850ModelCDC_NodeDA operTm { get; set; }

    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }
}
