/*
 * Holds the children of an SPG entry: three Boolean setVal slots followed by the description and
 * namespace strings. Unlike the sibling entries, it has no edition check. Every model yields the
 * same eight children in the same order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelCDC_SPG_Settings : TIec61850ModelCDC_NodeDO {
    public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA Description { get; set; }
    public TIec61850ModelCDC_NodeDA UnicodeDescription { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }

    public TIec61850ModelCDC_SPG_Settings(Encs3mEXModel model) {
      // All three setVal slots carry the same Name and all are added, so Nodes ends up with three
      // children named setVal.
      SP_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      SG_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
      };

      SE_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.BOOLEAN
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

      // Nothing here reads model.Iec61850. A null Standart and any edition therefore produce the
      // identical list, in the order the lines below add them.
      Nodes.Add(SP_setVal);
      Nodes.Add(SG_setVal);
      Nodes.Add(SE_setVal);
      Nodes.Add(Description);
      Nodes.Add(UnicodeDescription);
      Nodes.Add(cdcNs);
      Nodes.Add(cdcName);
      Nodes.Add(dataNs);
    }
  }
}
