/*
 * Holds the children of an SPS entry: the Boolean stVal with its q and t, a substitution group
 * (subEna, subVal, subQ, subID), descriptions and namespace strings. Every attribute, including
 * blkEna, is built for every model. The edition check then picks the list. A null Standart or
 * Edition 1 gives 12 children; any other edition gives 13, with blkEna after subID.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelCDC_SPS_Settings : TIec61850ModelCDC_NodeDO {
    public TIec61850ModelCDC_NodeDA stVal { get; set; }
    public TIec61850ModelCDC_NodeDA Quality { get; set; }
    public TIec61850ModelCDC_NodeDA Timestamp { get; set; }
    public TIec61850ModelCDC_NodeDA subEna { get; set; }
    public TIec61850ModelCDC_NodeDA subVal { get; set; }
    public TIec61850ModelCDC_NodeDA subQ { get; set; }
    public TIec61850ModelCDC_NodeDA subID { get; set; }
    public TIec61850ModelCDC_NodeDA blkEna { get; set; }
    public TIec61850ModelCDC_NodeDA Description { get; set; }
    public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }

    public TIec61850ModelCDC_SPS_Settings(Encs3mEXModel model) {
      //DataAttributes
      stVal = new TIec61850ModelCDC_NodeDA {
	Name = "stVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      // q, t and subQ receive only a Name. Unlike stVal, subEna and subVal, no DataType is
      // assigned to them here.
      Quality = new TIec61850ModelCDC_NodeDA {
	Name = "q"
      };

      Timestamp = new TIec61850ModelCDC_NodeDA {
	Name = "t"
      };

      subEna = new TIec61850ModelCDC_NodeDA {
	Name = "subEna",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      subVal = new TIec61850ModelCDC_NodeDA {
	Name = "subVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      subQ = new TIec61850ModelCDC_NodeDA {
	Name = "subQ"
      };

      // subID is the one substitution attribute typed as a visible string rather than a Boolean.
      subID = new TIec61850ModelCDC_NodeDA {
	Name = "subID",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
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

      // blkEna is built last but is inserted after subID in the later-edition list. Construction
      // order has no effect on the result; only the order of the Add calls does.
      blkEna = new TIec61850ModelCDC_NodeDA {
	Name = "blkEna",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      // The two branches match except that blkEna is placed between subID and Description. Moving
      // or removing an Add call changes the child order for that edition only.
      if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
	Nodes.Add(stVal);
	Nodes.Add(Quality);
	Nodes.Add(Timestamp);
	Nodes.Add(subEna);
	Nodes.Add(subVal);
	Nodes.Add(subQ);
	Nodes.Add(subID);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      } else {
	Nodes.Add(stVal);
	Nodes.Add(Quality);
	Nodes.Add(Timestamp);
	Nodes.Add(subEna);
	Nodes.Add(subVal);
	Nodes.Add(subQ);
	Nodes.Add(subID);
	Nodes.Add(blkEna);
	Nodes.Add(Description);
	Nodes.Add(UnicodeDescription);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      }
    }
  }
}
