/*
 * Holds the children of an ASG entry: three FLOAT32 setVal slots, minVal, maxVal and stepSize, the
 * d and dU descriptions, and the namespace strings. Every attribute is built up front, together
 * with a units sub-object made from the same model. The edition check then only decides whether
 * units is inserted after stepSize. A null Standart or Edition 1 gives 11 children; any other
 * edition gives 12.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model {
  [DataContract]
  public class TIec61850ModelCDC_ASG_Settings : TIec61850ModelCDC_NodeDO {
    public TIec61850ModelCDC_NodeDA SP_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SG_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA SE_setVal { get; set; }
    public TIec61850ModelCDC_NodeDA minVal { get; set; }
    public TIec61850ModelCDC_NodeDA maxVal { get; set; }
    public TIec61850ModelCDC_NodeDA stepSize { get; set; }
    public TIec61850ModelCDC_Unit_Settings units { get; set; }
    public TIec61850ModelCDC_NodeDA d { get; set; }
    public TIec61850ModelCDC_NodeDA dU { get; set; }
    public TIec61850ModelCDC_NodeDA cdcNs { get; set; }
    public TIec61850ModelCDC_NodeDA cdcName { get; set; }
    public TIec61850ModelCDC_NodeDA dataNs { get; set; }

    public TIec61850ModelCDC_ASG_Settings(Encs3mEXModel model) {
      //DataAttributes
      SP_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      // SP_setVal, SG_setVal and SE_setVal all carry the Name setVal, and all three are added.
      // Nodes therefore holds three children with the same name, so code that finds children by
      // Name alone cannot tell them apart.
      SG_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      SE_setVal = new TIec61850ModelCDC_NodeDA {
	Name = "setVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      minVal = new TIec61850ModelCDC_NodeDA {
	Name = "minVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      maxVal = new TIec61850ModelCDC_NodeDA {
	Name = "maxVal",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      stepSize = new TIec61850ModelCDC_NodeDA {
	Name = "stepSize",
	DataType = TIec61850ModelCDC_DataTypeEnum.FLOAT32
      };

      d = new TIec61850ModelCDC_NodeDA {
	Name = "d",
	DataType = TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
      };

      dU = new TIec61850ModelCDC_NodeDA {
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

      // units is created for every edition but is only listed when the edition is not 1. Its own
      // children come from its constructor, which receives the same model.
      units = new TIec61850ModelCDC_Unit_Settings(model) {
	Name = "units"
      };

      // The Edition 1 order is setVal three times, then minVal, maxVal, stepSize, d, dU, cdcNs,
      // cdcName, dataNs. The other branch is identical except that units sits between stepSize and
      // d.
      if (model.Iec61850.Standart == null || model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1) {
	Nodes.Add(SP_setVal);
	Nodes.Add(SG_setVal);
	Nodes.Add(SE_setVal);
	Nodes.Add(minVal);
	Nodes.Add(maxVal);
	Nodes.Add(stepSize);
	Nodes.Add(d);
	Nodes.Add(dU);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      } else {
	Nodes.Add(SP_setVal);
	Nodes.Add(SG_setVal);
	Nodes.Add(SE_setVal);
	Nodes.Add(minVal);
	Nodes.Add(maxVal);
	Nodes.Add(stepSize);
	Nodes.Add(units);
	Nodes.Add(d);
	Nodes.Add(dU);
	Nodes.Add(cdcNs);
	Nodes.Add(cdcName);
	Nodes.Add(dataNs);
      }
    }
  }
}
