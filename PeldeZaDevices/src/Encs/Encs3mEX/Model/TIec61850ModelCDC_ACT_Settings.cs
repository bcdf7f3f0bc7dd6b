/*
 * Holds the data attributes of an ACT entry and the order in which they sit under it, with that
 * order chosen by the IEC 61850 edition stored in the model. The constructor first builds every
 * attribute object, each with its short name and, for most of them, a basic data type. It then
 * appends a subset of them to the inherited Nodes collection. A missing standard counts as Edition
 * 1, which gets a single operTm. Any other edition drops operTm and adds originSrc plus the three
 * per-phase operate times.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelCDC_ACT_Settings : TIec61850ModelCDC_NodeDO {
    public TIec61850ModelCDC_NodeDA general { get; set; }
    public TIec61850ModelCDC_NodeDA phsA { get; set; }
    public TIec61850ModelCDC_NodeDA phsB { get; set; }
    public TIec61850ModelCDC_NodeDA phsC { get; set; }
    public TIec61850ModelCDC_NodeDA neut { get; set; }
    public TIec61850ModelCDC_NodeDA Quality { get; set; }
    public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
    public TIec61850ModelCDC_Originator_Settings originSrc { get; set; }
    public TIec61850ModelCDC_NodeDA operTmPhsA { get; set; }
    public TIec61850ModelCDC_NodeDA operTmPhsB { get; set; }
    public TIec61850ModelCDC_NodeDA operTmPhsC { get; set; }
    public TIec61850ModelCDC_NodeDA operTm { get; set; }
    public TIec61850ModelCDC_NodeDA Description { get; set; }
    public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }

    /// <summary>
    /// model and model.Iec61850 must both be non-null, because the edition check dereferences them.
    /// Only Standart itself may be null, and a null Standart is read as Edition 1.
    /// </summary>
    public TIec61850ModelCDC_ACT_Settings(Encs3mEXModel model) {
      general = new TIec61850ModelCDC_NodeDA {
	Name = "general",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      phsA = new TIec61850ModelCDC_NodeDA {
	Name = "phsA",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      phsB = new TIec61850ModelCDC_NodeDA {
	Name = "phsB",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      phsC = new TIec61850ModelCDC_NodeDA {
	Name = "phsC",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      neut = new TIec61850ModelCDC_NodeDA {
	Name = "neut",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      // q and t get a Name but no DataType, unlike the Boolean phase flags above, so they keep
      // whatever the property holds by default.
      Quality = new TIec61850ModelCDC_NodeDA {
	Name = "q"
      };

      Timestamp = new TIec61850ModelCDC_NodeDA {
	Name = "t"
      };

      // operTm is listed only in the Edition 1 branch below. The later-edition branch lists
      // operTmPhsA, operTmPhsB and operTmPhsC instead.
      operTm = new TIec61850ModelCDC_NodeDA {
	Name = "operTm"
      };

      Description = new TIec61850ModelCDC_NodeDA {
	Name = "d",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      UnicodeDescription = new TIec61850ModelCDC_NodeDA {
	Name = "dU",
	DataType = TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING
      };

      cdcNs = new TIec61850ModelCDC_NodeDA {
	Name = "cdcNs",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      cdcName = new TIec61850ModelCDC_NodeDA {
	Name = "cdcName",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      dataNs = new TIec61850ModelCDC_NodeDA {
	Name = "dataNs",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      // Nodes
      originSrc = new TIec61850ModelCDC_Originator_Settings(model) {
	Name = "originSrc"
      };

      // The per-phase operate times are built for every edition, even though only the
      // non-Edition-1 branch adds them to Nodes. The properties are set either way.
      operTmPhsA = new TIec61850ModelCDC_NodeDA {
	Name = "operTmPhsA"
      };

      operTmPhsB = new TIec61850ModelCDC_NodeDA {
	Name = "operTmPhsB"
      };

      operTmPhsC = new TIec61850ModelCDC_NodeDA {
	Name = "operTmPhsC"
      };

      // Add order is the child order of this object. Both lists share the same first seven entries
      // (general to t) and the same last five (d to dataNs). Edition 1 puts operTm between them
      // for 13 children in all. Other editions put originSrc and the three phase times there for
      // 16.
      if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
	Nodes.Add(general);
	Nodes.Add(phsA);
	Nodes.Add(phsB);
	Nodes.Add(phsC);
	Nodes.Add(neut);
	Nodes.Add(Quality);
	Nodes.Add(Timestamp);
	Nodes.Add(operTm);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      } else {
	Nodes.Add(general);
	Nodes.Add(phsA);
	Nodes.Add(phsB);
	Nodes.Add(phsC);
	Nodes.Add(neut);
	Nodes.Add(Quality);
	Nodes.Add(Timestamp);
	// originSrc is a nested settings object built from the same model, not a plain attribute. It
	// therefore brings its own children under this entry.
	Nodes.Add(originSrc);
	Nodes.Add(operTmPhsA);
	Nodes.Add(operTmPhsB);
	Nodes.Add(operTmPhsC);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      }
    }
  }
}
